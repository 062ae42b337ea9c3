/*
 * Runs the download manager against a local update server for the expansion pack download. A task
 * whose expected MD5 differs from the served file's must end Failed with Md5Dismatch and leave no
 * file behind. xUnit builds a new instance for each test, so each test gets its own server and
 * temp folder, and Dispose removes both.
 */
using System;
using System.IO;
using System.Threading;
using Downloader;
using Xunit;

/// <summary>The expansion packs' downloads: a task ends Finished only when the file's MD5 is the task's.</summary>
public class DownloadManagerTests : IDisposable
{
    readonly UpdateServer server = new UpdateServer();
    readonly string temp = Path.Combine(Path.GetTempPath(), "downloads-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Waits up to ten seconds for the manager to raise TaskEndEvent and returns the task info that
    /// event carries. The md5 string names the task in both AddTask and StartTask.
    /// </summary>
    DownloadTaskInfo Download(string md5)
    {
        var manager = new DownloadManager(temp);
        var ended = new ManualResetEventSlim();
        DownloadTaskInfo info = new DownloadTaskInfo();
        manager.TaskEndEvent += (sender, e) => { info = e.TaskInfo; ended.Set(); };
        manager.AddTask(md5, server.Url + "/expack/hd.tar");
        Assert.True(manager.StartTask(md5, false, false, true));
        Assert.True(ended.Wait(10000));
        return info;
    }

    [Fact]
    public void PackWithAnotherMd5FailsAndIsDeleted()
    {
        server.Put("expack/hd.tar", "pack bytes");
        DownloadTaskInfo info = Download(new string('0', 32));
        Assert.Equal(DownloadTaskStatus.Failed, info.status);
        Assert.Equal(DownloadTaskErrorCode.Md5Dismatch, info.errorCode);
        Assert.False(File.Exists(info.localPath));
    }

    public void Dispose()
    {
        server.Dispose();
        if (Directory.Exists(temp))
            Directory.Delete(temp, true);
    }
}

/*
 * Tracks downloads in a dictionary keyed by MD5 string and feeds started tasks through a FIFO
 * queue to a single background thread. All task state, the queue and the thread reference are read
 * and written under a lock on m_tasks; the exceptions are the progress callback and the event
 * raise. StartTask queues a task and starts the worker if none is alive. The worker dequeues one
 * task at a time, downloads it with a fresh FileDownloader, hashes the file, and records Finished
 * or Failed. PauseTask can cancel the running download, and the worker then drops that task's
 * result without raising the event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Downloader;

/// <summary>
/// Download tasks keyed by the file's MD5, fetched one at a time on a worker thread into
/// &lt;tempDir&gt;/&lt;md5&gt; (resumed after a pause) and checked against the MD5. TaskEndEvent is
/// raised on the worker thread when a task has finished or failed.
/// </summary>
public class DownloadManager
{
    public class TaskEndArgs : EventArgs
    {
        public readonly DownloadTaskInfo TaskInfo;

        public TaskEndArgs(DownloadTaskInfo taskInfo)
        {
            TaskInfo = taskInfo;
        }
    }

    /// <summary>
    /// Mutable per-download record; its fields are shared between caller threads and the worker,
    /// and Info() copies them into a DownloadTaskInfo snapshot.
    /// </summary>
    private class Task
    {
        public string md5, url, localPath;
        public DownloadTaskStatus status;
        public long totalSize, finishedSize;
        public bool quiet;
        public int retries;
        public DownloadTaskErrorCode errorCode;
        public FileDownloader downloader;

        public DownloadTaskInfo Info()
        {
            return new DownloadTaskInfo(md5, url, localPath, status, totalSize, finishedSize, quiet, errorCode);
        }
    }

    public event EventHandler<TaskEndArgs> TaskEndEvent;

    private readonly string m_tempDir;
    /// <summary>
    /// Holds all known tasks and also serves as the single lock object for the queue and the thread
    /// field.
    /// </summary>
    private readonly Dictionary<string, Task> m_tasks = new Dictionary<string, Task>();
    /// <summary>
    /// Ordered list of tasks waiting for the worker; index 0 is taken next.
    /// </summary>
    private readonly List<Task> m_queue = new List<Task>();
    private Thread m_thread;

    public DownloadManager(string tempDir)
    {
        m_tempDir = tempDir;
    }

    public void AddTask(string md5, string url)
    {
        lock (m_tasks)
        {
            // A second AddTask with an MD5 already present is ignored, keeping the first URL and
            // any progress.
            if (!m_tasks.ContainsKey(md5))
                m_tasks[md5] = new Task { md5 = md5, url = url, localPath = Path.Combine(m_tempDir, md5) };
        }
    }

    public bool FindTask(string md5, out DownloadTaskInfo info)
    {
        lock (m_tasks)
        {
            Task task;
            // When the MD5 is unknown, task stays null and the caller gets a default
            // DownloadTaskInfo along with false.
            info = m_tasks.TryGetValue(md5, out task) ? task.Info() : new DownloadTaskInfo();
            return task != null;
        }
    }

    /// <summary>
    /// Queues a paused or failed task. A retry counts against RetryTimes (more in quiet mode);
    /// a start that is not a retry begins the count again.
    /// </summary>
    public bool StartTask(string md5, bool quiet, bool retry, bool auto_speedlimit)
    {
        lock (m_tasks)
        {
            Task task;
            if (!m_tasks.TryGetValue(md5, out task) || !task.status.CanStart())
                return false;
            // retries is incremented before the limit check, so a refused retry still counts. If
            // the quiet limit were 3, the fourth consecutive retry would make retries 4 and be
            // rejected; a non-retry start resets it to 0.
            task.retries = retry ? task.retries + 1 : 0;
            if (task.retries > (int)(quiet ? RetryTimes.Quiet_Retry : RetryTimes.Normal_Retry))
                return false;
            task.quiet = quiet;
            task.status = DownloadTaskStatus.Waiting;
            task.errorCode = DownloadTaskErrorCode.Success;
            m_queue.Add(task);
            // The worker nulls m_thread under this same lock before exiting, so a task queued here
            // is either picked up by the live worker or triggers a new one.
            if (m_thread == null || !m_thread.IsAlive)
            {
                m_thread = new Thread(Work) { IsBackground = true };
                m_thread.Start();
            }
            return true;
        }
    }

    /// <summary>Stops a task (or sets an ended one back to paused); false when it is already paused.</summary>
    public bool PauseTask(string md5)
    {
        lock (m_tasks)
        {
            Task task;
            if (!m_tasks.TryGetValue(md5, out task) || task.status.IsPaused())
                return false;
            task.status = DownloadTaskStatus.Paused;
            // Removing the task from the queue stops it if it has not started; for the running
            // task, Cancel aborts the download and Work sees Paused afterwards.
            m_queue.Remove(task);
            if (task.downloader != null)
                task.downloader.Cancel();
            return true;
        }
    }

    /// <summary>Pauses every task; with bWait, returns once the worker thread has stopped.</summary>
    public void PauseAllTask(bool bWait)
    {
        Thread thread;
        lock (m_tasks)
        {
            // The keys are copied into a new list first, and PauseTask re-enters the lock that
            // this thread already holds, which Monitor permits.
            foreach (string md5 in new List<string>(m_tasks.Keys))
                PauseTask(md5);
            thread = m_thread;
        }
        // Join happens outside the lock because the worker must take the lock to notice the empty
        // queue and exit; joining while holding it would block forever.
        if (bWait && thread != null)
            thread.Join();
    }

    /// <summary>Deletes what a task has downloaded.</summary>
    public void ClearTask(string md5)
    {
        lock (m_tasks)
        {
            Task task;
            if (!m_tasks.TryGetValue(md5, out task))
                return;
            if (File.Exists(task.localPath))
                File.Delete(task.localPath);
            task.totalSize = task.finishedSize = 0;
            task.errorCode = DownloadTaskErrorCode.Success;
        }
    }

    private void Work()
    {
        while (true)
        {
            Task task;
            // The downloader is created per task so that PauseTask can cancel exactly the one
            // registered on this task.
            FileDownloader downloader = new FileDownloader();
            lock (m_tasks)
            {
                if (m_queue.Count == 0)
                {
                    m_thread = null;
                    return;
                }
                task = m_queue[0];
                m_queue.RemoveAt(0);
                task.status = DownloadTaskStatus.Downloading;
                task.downloader = downloader;
            }
            // Progress sizes are written from the downloader's callback without taking the lock.
            downloader.ProgressChanged += (sender, e) =>
            {
                task.totalSize = e.TotalFileSize;
                task.finishedSize = e.CurrentFileSize;
            };
            DownloadTaskErrorCode error = Download(task, downloader);
            DownloadTaskInfo info;
            lock (m_tasks)
            {
                task.downloader = null;
                // A pause during the download wins over whatever Download returned: no status
                // change and no TaskEndEvent.
                if (task.status == DownloadTaskStatus.Paused)
                    continue;
                task.errorCode = error;
                task.status = error == DownloadTaskErrorCode.Success ? DownloadTaskStatus.Finished : DownloadTaskStatus.Failed;
                info = task.Info();
            }
            // The event fires outside the lock on the worker thread, with a snapshot taken while
            // the lock was held.
            if (TaskEndEvent != null)
                TaskEndEvent(this, new TaskEndArgs(info));
        }
    }

    private DownloadTaskErrorCode Download(Task task, FileDownloader downloader)
    {
        try
        {
            downloader.Download(task.url, task.localPath, true);
            lock (m_tasks)
            {
                // If the task was paused while downloading, hashing is skipped; the returned
                // Success is then discarded by Work's Paused check.
                if (task.status != DownloadTaskStatus.Downloading)
                    return DownloadTaskErrorCode.Success;
                task.status = DownloadTaskStatus.Checking;
            }
            string md5;
            using (MD5 hash = MD5.Create())
            using (FileStream file = File.OpenRead(task.localPath))
            {
                // Hex digest in lowercase without separators; bytes 0xAB 0x01 give "AB-01" from
                // BitConverter, then "ab01".
                md5 = BitConverter.ToString(hash.ComputeHash(file)).Replace("-", string.Empty).ToLower();
            }
            // Both sides are lowercased, so an expected MD5 given in uppercase still matches.
            if (md5 == task.md5.ToLower())
                return DownloadTaskErrorCode.Success;
            // A mismatched file is deleted so the next start does not resume onto corrupt data.
            File.Delete(task.localPath);
            return DownloadTaskErrorCode.Md5Dismatch;
        }
        catch (System.Net.WebException e)
        {
            UnityEngine.Debug.LogException(e);
            return DownloadTaskErrorCode.NetworkError;
        }
        catch (IOException e)
        {
            UnityEngine.Debug.LogException(e);
            return DownloadTaskErrorCode.IOError;
        }
    }
}

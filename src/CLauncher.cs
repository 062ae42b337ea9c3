/*
 * Downloads one package file on a background thread and then starts it as a process with fixed
 * arguments. StartInstall resets the public progress fields and hands Install to StartThread,
 * which refuses to start while an earlier worker is alive. Install clears the temporary directory
 * except for the package file, downloads through DownloadFileResumable, and stores progress in
 * TotalSize and TotalProgress. Another thread can set Cancel, and the worker's result ends up in
 * ErrCode. Init must supply the configuration before StartInstall.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;
using System.Diagnostics;
using Downloader;
using PatcherSpace;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class CLauncher
{
    public static CLauncher Instance = new CLauncher();

    /// <summary>
    /// Written by the worker when Install returns, or set to Fail if Install throws; volatile so
    /// other threads read the latest value.
    /// </summary>
    public volatile CLauncher.e_ErrorCode ErrCode;
    /// <summary>
    /// Set from another thread to stop a running download; the progress callback reads it on the
    /// worker thread.
    /// </summary>
    public volatile bool Cancel;
    public long TotalSize;
    public float TotalProgress;
    public string StateText;

    public struct SConfig
    {
        public StringTable StrTab;      // 字符串表
        public string TempDir;          // 临时目录
        public int TargetVer;       // 目标版本号
        public string PackUrl;          // 升级包下载地址
        public string LocalPackName;    // 升级包本地名字
    };
    public enum e_ErrorCode
    {
        OK,     // 0,完成
        Fail,   // 1,失败       
        Cancel, // 2,取消
    };
    private SConfig m_config;       // 配置信息

    /// <summary>
    /// Returns true only when the download ends without the callback asking to stop. A callback
    /// returning false cancels the downloader and makes the result false. Web, access and argument
    /// errors are logged and return false; any other exception propagates to the caller.
    /// </summary>
    public static bool DownloadFileResumable(string strUrl, string strLocalPath,
        Func<long, long, bool> progressCallback)
    {
        FileDownloader dl = new FileDownloader();
        bool bCancel = false;
        dl.ProgressChanged += (object sender, DownloadEventArgs arg) =>
        {
            if (progressCallback == null)
                return;

            bool ret = progressCallback(arg.TotalFileSize, arg.CurrentFileSize);
            if (!ret)
            {
                bCancel = true;
                dl.Cancel();
            }
        };

        try
        {
            Debug.Log("Start to download program pack " + strUrl + " to " + strLocalPath);
            Console.WriteLine("Start to download program pack " + strUrl + " to " + strLocalPath);
            dl.Download(strUrl, strLocalPath, true);
            return !bCancel;
        }
        catch (WebException e)
        {
            WebExceptionStatus webStatus = e.Status;
            int statusCode = 0;
            if (e.Response != null)
            {
                statusCode = (int)((HttpWebResponse)e.Response).StatusCode;
            }
            Debug.Log("Download failed");
            Console.WriteLine("Download failed");
            Debug.LogException(e);
            return false;
        }
        catch (System.UnauthorizedAccessException)
        {
            Debug.Log("Failed to create file");
            Console.WriteLine("Failed to create file : UnauthorizedAccessException");
            return false;
        }
        catch (ArgumentException)
        {
            Debug.Log("Failed to create file");
            Console.WriteLine("Failed to create file : ArgumentException");
            return false;
        }
    }

    // 初始化
    public void Init(SConfig config)
    {
        m_config = config;
    }
    // 开始更新启动器+底包
    public bool StartInstall(Action<Exception> exHandler = null)
    {
        // 初始化
        ErrCode = e_ErrorCode.OK;
        Cancel = false;
        TotalSize = 0;
        TotalProgress = 0f;
        StateText = string.Empty;

        // 启动线程
        return StartThread(() => { ErrCode = Install(); }, exHandler);
    }

    // (线程) 
    e_ErrorCode Install()
    {
        // 清空临时目录
        CFileSystem.ClearDirExceptForSubFileOrDir(m_config.TempDir, m_config.LocalPackName, false);

        StateText = m_config.StrTab["downloading installer"];

        try
        {
            // A failure here is only logged, and Install goes on to the download.
            Directory.CreateDirectory(m_config.TempDir);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        // Stores the total and the finished fraction, e.g. 512 of 2048 bytes gives 0.25, and
        // returns false once Cancel is set, which stops the download.
        var cb = new Func<long, long, bool>((nTotalSize, nFinishedSize) =>
            {
                TotalSize = nTotalSize;
                TotalProgress = 1f * nFinishedSize / nTotalSize;
                return !Cancel; // return false to cancel
            });

        // 下载升级包
        string localPath = Path.Combine(m_config.TempDir, m_config.LocalPackName);
        bool bDownloadOk = DownloadFileResumable(m_config.PackUrl, localPath, cb);

        // Checked before the download result because a cancelled download also returns false, so a
        // cancel is reported as Cancel, not Fail.
        if (Cancel) { return e_ErrorCode.Cancel; }
        if (!bDownloadOk)
        {
            StateText = m_config.StrTab["download error"];
            return e_ErrorCode.Fail;
        }

        // 最后
        TotalProgress = 1f;     // 确保进度表到达100%
        // Starts the downloaded file with /SILENT and /DIR set to the current directory;
        // Process.Start does not wait for it to exit.
        Process.Start(localPath, @"/SILENT /DIR=""."""); // 启动安装exe
        return bDownloadOk ? e_ErrorCode.OK : e_ErrorCode.Fail;
    }

    // 启动线程
    bool StartThread(ThreadStart callback, Action<Exception> exHandler = null)
    {
        // The lock makes the busy check and the thread creation one step, so two concurrent calls
        // cannot both start a worker.
        lock (m_locker)
        {
            if (m_thread != null && m_thread.IsAlive)
            {
                // 线程正忙，返回错误	
                return false;
            }

            m_thread = new Thread(() =>
            {
                // Exceptions from the callback are caught so they don't end the thread unhandled;
                // ErrCode becomes Fail and exHandler, if given, gets the exception on the worker
                // thread.
                try
                {
                    callback();
                }
                catch (Exception ex)
                {
                    ErrCode = e_ErrorCode.Fail;
                    if (exHandler != null)
                    {
                        exHandler(ex);
                    }
                }
            });
            m_thread.Start();
            return true; // 线程启动成功
        }
    }

    // 是否忙
    public bool IsBusy()
    {
        lock (m_locker)
        {
            return m_thread != null && m_thread.IsAlive;
        }
    }
    private Thread m_thread;                // 线程
    private object m_locker = new object();// 线程辅助锁
}

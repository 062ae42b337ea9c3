using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Security.Cryptography;
using System.Net;
using AOT;

public partial class CPatcher 
{
    //////////////////////////////////////////////////////////////////////////
    //  Const Define
    //////////////////////////////////////////////////////////////////////////

#if UNITY_ANDROID && !UNITY_EDITOR
    const string _dllName = "AngelicaMobile";
#elif UNITY_IOS && !UNITY_EDITOR
    const string _dllName = "AngelicaMobile";
#else
    const string _dllName = "AngelicaMobile";
#endif

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct SVersionInfo
    {
        public SVersionInfo(int iVer0, int iVer1, int iVer2)
        {
            Ver0 = iVer0;
            Ver1 = iVer1;
            Ver2 = iVer2;
        }

        public static SVersionInfo MakeInvalid()
        {
            return new SVersionInfo(-1, 0, 0);
        }

        public static bool operator <(SVersionInfo left, SVersionInfo right)
        {
            return left.Ver0 < right.Ver0 ||
                left.Ver0 == right.Ver0 && (left.Ver1 < right.Ver1 ||
                left.Ver1 == right.Ver1 && left.Ver2 < right.Ver2);
        }

        public bool IsValid()
        {
            return Ver0 >= 0 && Ver1 >= 0 && Ver2 >= 0;
        }

        public static bool operator >(SVersionInfo left, SVersionInfo right)
        {
            return left.Ver0 > right.Ver0 ||
                left.Ver0 == right.Ver0 && (left.Ver1 > right.Ver1 ||
                left.Ver1 == right.Ver1 && left.Ver2 > right.Ver2);
        }

        public override string ToString()
        {
            return IsValid() ? string.Format("{0}.{1}.{2}", Ver0, Ver1, Ver2) : "--";
        }

        public static SVersionInfo FromString(string strVerString)
        {
            string[] Vers = string.IsNullOrEmpty(strVerString) ? null : strVerString.Split('.');
            int iVer0, iVer1, iVer2;

            return Vers != null && Vers.Length == 3 &&
                int.TryParse(Vers[0], out iVer0) && int.TryParse(Vers[1], out iVer1) && int.TryParse(Vers[2], out iVer2)
                ? new SVersionInfo(iVer0, iVer1, iVer2) : MakeInvalid();
        }

        public readonly int Ver0;
        public readonly int Ver1;
        public readonly int Ver2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct SPatcherConfig
    {
        public SVersionInfo MiniVer;
        public SVersionInfo ResBaseVer;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string ResBasePath;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string ResPath;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string StrTabContent;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PackExt;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Project;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Addr;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string ImportantList;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PackDownloadUrl;
    }

    public enum e_ErrorCode
    {
        OK = 0,             // 成功
        Fail,               // 失败
        Cancel,             // 取消
        Restart,            // 需要重启
    }

    public enum e_UpdateStage
    {
        None = 0,
        CheckLocalVersion,
        CheckServerVersion,
        Update,
        Defrag,
    }

    //////////////////////////////////////////////////////////////////////////
    //  DLL Interface
    //////////////////////////////////////////////////////////////////////////

    [DllImport(_dllName)]
    static private extern e_ErrorCode Patcher_initresource();

    [DllImport(_dllName)]
    static private extern void Patcher_init(SPatcherConfig config);

    [DllImport(_dllName)]
    static private extern void Patcher_release();

    [DllImport(_dllName)]
    static private extern void Patcher_cancelOperation();


    //////////////////////////////////////////////////////////////////////////

    [DllImport(_dllName)]
    static private extern SVersionInfo Patcher_getLocalVersion();
    [DllImport(_dllName)]
    static private extern SVersionInfo Patcher_loadLocalVersion();
    [DllImport(_dllName)]
    static private extern SVersionInfo Patcher_getServerVersion();
    [DllImport(_dllName)]
    static private extern e_UpdateStage Patcher_getUpdateStage();

    //////////////////////////////////////////////////////////////////////////

    // 自动更新，一般的游戏都采用该方式。
    // 自动读取服务器版本文件，自动判断是否需要更新，然后更新修补文件
    [DllImport(_dllName)]
    static private extern e_ErrorCode Patcher_autoupdate();
    
    // 使用本地更新包数据进行更新
    [DllImport(_dllName)]
    static private extern e_ErrorCode Patcher_localupdate(
		[MarshalAs(UnmanagedType.LPWStr)]string strLocalPackPath, 
		[MarshalAs(UnmanagedType.LPWStr)]string strLocalPackExpID, 
		double dProgressBegin, double dProgressEnd, bool bInGameUpdate);
    
    // 全面检查更新包文件。当检测到修补文件与服务器的MD5不匹配时，重新下载。
    [DllImport(_dllName)]
    static private extern e_ErrorCode Patcher_fullcheck();

    // query result byte-size
    [DllImport(_dllName)]
    static private extern long Patcher_getUpdateTotalSize();

    [DllImport(_dllName)]
    static private extern long getTimeMillisec();

    //////////////////////////////////////////////////////////////////////////

    public string StateText;
    public string ErrText;

    public volatile e_ErrorCode ErrCode;
    public double TotalProgress;
    public double CurProgress;

    public static CPatcher instance = new CPatcher();

    [MonoPInvokeCallback(typeof(Delegate_setTotalProgress))]
    private static void setTotalProgress(double dTotalProgress)
    {
        instance.TotalProgress = dTotalProgress;
    }

    [MonoPInvokeCallback(typeof(Delegate_setCurrentProgress))]
    private static void setCurrentProgress(double dCurProgress)
    {
        instance.CurProgress = dCurProgress;
    }

    [MonoPInvokeCallback(typeof(Delegate_setStatusText))]
    private static void setStatusText(string strStateText)
    {
        instance.StateText = strStateText;
    }

    [MonoPInvokeCallback(typeof(Delegate_setErrorText))]
    private static void setErrorText(string strErrText)
    {
        instance.ErrText = strErrText;
    }

    [DllImport(_dllName)]
    static private extern void Patcher_forEachFile_callCallback(IntPtr pFunc, IntPtr iUserData, [MarshalAs(UnmanagedType.LPWStr)] string strFileFullPath);

    [MonoPInvokeCallback(typeof(Delegate_forEachFile))]
    private static void forEachFile(string strDirFullPath, IntPtr iUserData, IntPtr pFunc)
    {
        try
        {
            if (!Directory.Exists(strDirFullPath))
            {
                return;
            }

            string[] AllFiles = Directory.GetFiles(strDirFullPath);
            foreach (string strFileFullPath in AllFiles)
            {
                Patcher_forEachFile_callCallback(pFunc, iUserData, strFileFullPath);
            }
        }
        catch (IOException ioe)
        {
            Debug.LogException(ioe);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    private struct SDownloadFileCallback
    {
        public enum e_ErrorCode
        {
            ERR_CREATE_FILE = 4,
            ERR_UNKNOWN = 7,
        };

        public IntPtr OnFileStart;
        public IntPtr OnFileDone;

		public IntPtr OnProgressChange;  // return bool

        // Q: why not use Exception?
        // A: conflict with exception handler.
        //    you should handle any exception yourself.
        public IntPtr OnRetError;

        public IntPtr OnNetError;

        [DllImport(_dllName)]
        internal static extern void Patcher_downloadFile_callOnFileStart(IntPtr pfunc, IntPtr callbackParam, long nTotalSize);
        [DllImport(_dllName)]
        internal static extern void Patcher_downloadFile_callOnFileDone(IntPtr pfunc, IntPtr callbackParam);
        [DllImport(_dllName)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool Patcher_downloadFile_callOnProgressChange(IntPtr pfunc, IntPtr callbackParam, long nFinishedSize);
        [DllImport(_dllName)]
        internal static extern void Patcher_downloadFile_callOnRetError(IntPtr pfunc, IntPtr callbackParam, int iErrCode);
        [DllImport(_dllName)]
        internal static extern void Patcher_downloadFile_callOnNetError(IntPtr pfunc, IntPtr callbackParam, int iErrCode, int iInternalErrCode);
    }

    private class CDownloadCancelException : Exception { }

    private class CDownloadState
    {
        public volatile Exception Ex;
        public volatile bool Done;
    }

    [MonoPInvokeCallback(typeof(Delegate_downloadFile))]
    private static bool downloadFile(string strUrl, string strLocalFullPath, int iTimeout, IntPtr pParam, SDownloadFileCallback dfcb)
    {
        var webClient = new CWebClient(iTimeout);
        var downloadState = new CDownloadState();

        bool bHasStart = false;
        webClient.DownloadProgressChanged += (sender, arg) =>
        {
            if (!bHasStart)
            {
                bHasStart = true;
                if (dfcb.OnFileStart != IntPtr.Zero)
                {
                    SDownloadFileCallback.Patcher_downloadFile_callOnFileStart(dfcb.OnFileStart, pParam, arg.TotalBytesToReceive);
                }
            }

            if (dfcb.OnProgressChange != IntPtr.Zero)
            {
			    bool bOK = SDownloadFileCallback.Patcher_downloadFile_callOnProgressChange(dfcb.OnProgressChange, pParam, arg.BytesReceived);
			    if (!bOK)
			    {
					webClient.CancelAsync();
				}
            }
        };

        webClient.DownloadFileCompleted += (sender, arg) =>
        {
            if (arg.Cancelled)
            {
                downloadState.Ex = new CDownloadCancelException();
            }
            else if (arg.Error != null)
            {
                downloadState.Ex = arg.Error;
            }
            else if (dfcb.OnFileDone != IntPtr.Zero)
            {
                SDownloadFileCallback.Patcher_downloadFile_callOnFileDone(dfcb.OnFileDone, pParam);
            }
            downloadState.Done = true;
        };

        try
        {
            webClient.DownloadFileAsync(new Uri(strUrl), strLocalFullPath);
            while (!downloadState.Done)
            {
                Thread.Sleep(20);
            }
            if (downloadState.Ex != null)
            {
                throw downloadState.Ex;
            }
            return true;
        }
        catch (CDownloadCancelException ex)
        {
            Debug.LogException(ex);
            return false;
        }
        catch (WebException wex)
        {
            if (dfcb.OnNetError != IntPtr.Zero)
            {
                int iErrCode1 = (int)wex.Status;
                int iErrCode2 = wex.Response == null ? 0 : (int)((HttpWebResponse)wex.Response).StatusCode;
                SDownloadFileCallback.Patcher_downloadFile_callOnNetError(dfcb.OnNetError, pParam, iErrCode1, iErrCode2);
            }
            Debug.Log(string.Format("iTimeout: {0}", iTimeout));
            Debug.LogException(wex);
            return false;
        }
        catch (System.InvalidOperationException ioe)
        {
            if (dfcb.OnRetError != IntPtr.Zero)
            {
                SDownloadFileCallback.Patcher_downloadFile_callOnRetError(dfcb.OnRetError, pParam, (int)SDownloadFileCallback.e_ErrorCode.ERR_CREATE_FILE);
            }
            Debug.LogException(ioe);
            return false;
        }
        catch (Exception ex)
        {
            if (dfcb.OnRetError != IntPtr.Zero)
            {
                SDownloadFileCallback.Patcher_downloadFile_callOnRetError(dfcb.OnRetError, pParam, (int)SDownloadFileCallback.e_ErrorCode.ERR_UNKNOWN);
            }
            Debug.LogException(ex);
            return false;
        }
    }

    public enum RownloadFileResumableOnceRet
    {
        OK,
        Fail,
        Retry,
    };

    [MonoPInvokeCallback(typeof(Delegate_downloadFileResumable))]
    private static bool downloadFileResumable(string strUrl, string strLocalFullPath, string strMd5, IntPtr pParam, SDownloadFileCallback dfcb)
    {
        if (File.Exists(strLocalFullPath) && !Downloader.FileDownloader.IsFileInProgress(strLocalFullPath))
        {
            long nFileSize;
            if (CalcFileMd5AndSize(strLocalFullPath, out nFileSize) == strMd5)
            {
                if (dfcb.OnFileStart != IntPtr.Zero)
                {
                    SDownloadFileCallback.Patcher_downloadFile_callOnFileStart(dfcb.OnFileStart, pParam, nFileSize);
                }
                if (dfcb.OnFileDone != IntPtr.Zero)
                {
                    SDownloadFileCallback.Patcher_downloadFile_callOnFileDone(dfcb.OnFileDone, pParam);
                }
                return true;
            }
            File.Delete(strLocalFullPath);
        }

        while (true)
        {
            var ret = downloadFileResumableOnce(strUrl, strLocalFullPath, pParam, dfcb);
			if (ret == RownloadFileResumableOnceRet.OK)
			{
				return true;
			}
			else if (ret == RownloadFileResumableOnceRet.Retry)
			{
				continue;
			}
			else
			{
				return false;
			}
		}
    }

    [MonoPInvokeCallback(typeof(Delegate_checkDiskFreeSpace))]
    private static bool checkDiskFreeSpace(string strFullPath, ulong nSize)
    {
        return CPlatform.checkDiskFreeSpace(strFullPath, nSize);
    }

    [MonoPInvokeCallback(typeof(Delegate_popMessageBox))]
    private static UpdateMessageBox.MessageBoxResult popMessageBox(string strMsg, UpdateMessageBox.MessageBoxType eType)
    {
        if (instance.IsSubThreadMode())
        {
			CReturnTuple<UpdateMessageBox.MessageBoxResult> ret = new CReturnTuple<UpdateMessageBox.MessageBoxResult>();

            GameEngine.Instance.Itc.SyncRun(PopMessageBoxCoroutine(strMsg, eType, ret));
			
			return ret.value_0;
        }
        else
        {
			UpdateMessageBox.Show(strMsg, eType);
			return UpdateMessageBox.MessageBoxResult.None;
        }
    }

    [MonoPInvokeCallback(typeof(Delegate_needConfirmWirelessDownloading))]
    private static bool needConfirmWirelessDownloading(out bool bCanDownload)
    {
        return GameUpdateManager.instance.NeedConfirmWirelessDownloading(out bCanDownload);
    }

    [MonoPInvokeCallback(typeof(Delegate_setConfirmWirelessDownloadingResult))]
    private static void setConfirmWirelessDownloadingResult(bool bCanDownload)
    {
        GameUpdateManager.instance.SetConfirmWirelessDownloadingResult(bCanDownload);
    }

    [MonoPInvokeCallback(typeof(Delegate_clearInstalledExpansionPack))]
    private static bool clearInstalledExpansionPack()
    {
        return CGame.Instance.ExpansionPackMgr.ClearInstalledExpansionPack();
    }

    [MonoPInvokeCallback(typeof(Delegate_copyResBaseFiles))]
    private static bool copyResBaseFiles()
    {
        Debug.Log("start to copyResBaseFiles");
		return StreamingAssetHelper.CopyAssetDirectoryInThread(
			instance.m_strResBaseRelativePath, instance.m_config.ResBasePath,
			GameUpdateManager.instance.stringTable["installing game data"]);
    }

    [MonoPInvokeCallback(typeof(Delegate_transPath))]
    public static string transPath(string strPath)
    {
        return GameUpdateManager.instance.TransPath(strPath);
    }

    [MonoPInvokeCallback(typeof(Delegate_deleteSepAbDir))]
    public static void deleteSepAbDir()
    {
        try
        {
            string strSepAbDirPath = Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath, "unpackedab");
            if (Directory.Exists(strSepAbDirPath))
            {
                Directory.Delete(strSepAbDirPath, true);
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    //////////////////////////////////////////////////////////////////////////

    public void Setup(SPatcherConfig config, string strResBaseRelativePath)
    {
        m_config = config;
        m_strResBaseRelativePath = strResBaseRelativePath;

        Patcher_init(config);
    }

    public void Release()
    {
        // 这一步是为了防止使用热更新资源处于“工作”状态
        Patcher_cancelOperation();

        lock (m_locker)
        {
            if (m_thread != null)
            {
                // Thread.Abort is not supported on .NET; the cancel above ends the patcher's work,
                // and Interrupt wakes the thread if it is blocked waiting on the main thread.
                m_thread.Interrupt();
                m_thread = null;
            }
        }

        Patcher_release();
        m_config = default(SPatcherConfig);
    }

    public SVersionInfo GetLocalVersion()
    {
		return Patcher_getLocalVersion();
    }

	public SVersionInfo LoadLocalVersion()
    {
        return Patcher_loadLocalVersion();
    }

    public SVersionInfo GetServerVersion()
    {
        return Patcher_getServerVersion();
    }

    public e_UpdateStage getUpdateStage()
    {
        return Patcher_getUpdateStage();
    }

    private bool IsSubThreadMode()
    {
        return m_bSubThreadMode;
    }

    private bool StartThread(ThreadStart callback, Action<Exception> exHandler = null)
    {
        m_bSubThreadMode = true;

        lock (m_locker)
        {
            if (m_thread == null || !m_thread.IsAlive)
            {
                m_thread = new Thread(() =>
                {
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
                return true;
            }
        }
        return false;
    }

    public bool StartInitResource(Action<Exception> exHandler = null)
    {
        ErrCode = e_ErrorCode.OK;

        return StartThread(() =>
        {
            ErrCode = Patcher_initresource();
        }, exHandler);
    }

    public bool StartAutoUpdate(Action<Exception> exHandler = null)
    {
        ErrCode = e_ErrorCode.OK;

        return StartThread(() =>
        {
            ErrCode = Patcher_autoupdate();
        }, exHandler);
    }

    public bool StartLocalUpdate(string strLocalPackPath, Action<Exception> exHandler = null)
    {
        ErrCode = e_ErrorCode.OK;

        return StartThread(() =>
        {
            ErrCode = Patcher_localupdate(strLocalPackPath, null, 0, 1, false);
        }, exHandler);
    }

    public bool StartExpansionPackUpdate(Action<Exception> exHandler = null)
    {
        ErrCode = e_ErrorCode.OK;

        return StartThread(() =>
        {
            ExpansionPackUpdateProc();
        }, exHandler);
    }

    public bool StartExpansionPackUpdateInGame(string strPackID, Action<Exception> exHandler = null)
    {
        ErrCode = e_ErrorCode.OK;
        string strPackPath = CGame.Instance.ExpansionPackMgr.MakePackFilePath(strPackID);

        return StartThread(() =>
        {
            ErrCode = Patcher_localupdate(strPackPath, strPackID, 0, 1, true);
        }, exHandler);
    }

    public bool StartFullcheck(Action<Exception> exHandler = null)
    {
        ErrCode = e_ErrorCode.OK;

        return StartThread(() =>
        {
            ErrCode = Patcher_fullcheck();
        }, exHandler);
    }

    public long getUpdateTotalSize()
    {
        return Patcher_getUpdateTotalSize();
    }

    public long getLocalTimeMilliseconds()
    {
        return getTimeMillisec();
    }

    public bool IsBusy()
    {
        lock (m_locker)
        {
            return m_thread != null && m_thread.IsAlive;
        }
    }

    public bool Cancel()
    {
        Patcher_cancelOperation();
        return true;
    }

    private void InitReversePInvoke()
    {
		Patcher_init_setTotalProgress(AddRef(new Delegate_setTotalProgress(setTotalProgress)));
		Patcher_init_setCurrentProgress(AddRef(new Delegate_setCurrentProgress(setCurrentProgress)));
		Patcher_init_setStatusText(AddRef(new Delegate_setStatusText(setStatusText)));
		Patcher_init_setErrorText(AddRef(new Delegate_setErrorText(setErrorText)));
        Patcher_init_forEachFile(AddRef(new Delegate_forEachFile(forEachFile)));
        Patcher_init_downloadFile(AddRef(new Delegate_downloadFile(downloadFile)));
        Patcher_init_downloadFileResumable(AddRef(new Delegate_downloadFileResumable(downloadFileResumable)));
        Patcher_init_checkDiskFreeSpace(AddRef(new Delegate_checkDiskFreeSpace(checkDiskFreeSpace)));
        Patcher_init_popMessageBox(AddRef(new Delegate_popMessageBox(popMessageBox)));
        Patcher_init_needConfirmWirelessDownloading(AddRef(new Delegate_needConfirmWirelessDownloading(needConfirmWirelessDownloading)));
        Patcher_init_setConfirmWirelessDownloadingResult(AddRef(new Delegate_setConfirmWirelessDownloadingResult(setConfirmWirelessDownloadingResult)));
        Patcher_init_clearInstalledExpansionPack(AddRef(new Delegate_clearInstalledExpansionPack(clearInstalledExpansionPack)));
        Patcher_init_copyResBaseFiles(AddRef(new Delegate_copyResBaseFiles(copyResBaseFiles)));
        Patcher_init_transPath(AddRef(new Delegate_transPath(transPath)));
        Patcher_init_deleteSepAbDir(AddRef(new Delegate_deleteSepAbDir(deleteSepAbDir)));
    }

    private T AddRef<T> (T obj)
    {
        m_callbackList.Add(obj);
        return obj;
    }

    private struct SExpansionPackItem
    {
        public string ID;
        public string Path;
    }

    // 在这个线程中查所有的扩展包文件所占的字节总数
    // 在安装扩展包时以总包的形式计算进度
    private void ExpansionPackUpdateProc()
    {
        // 找到所有已下载，未安装的扩展包
        List<SExpansionPackItem> packItems = new List<SExpansionPackItem>();
        for (int i = 0; i < CGame.Instance.ExpansionPackMgr.PackInfoList.Count; ++i)
        {
            var pi = CGame.Instance.ExpansionPackMgr.PackInfoList[i];
            if (CGame.Instance.ExpansionPackMgr.GetPackStateType(pi.id) == ExpansionPackStateType.Downloaded)
            {
                packItems.Add(new SExpansionPackItem() { ID = pi.id, Path = CGame.Instance.ExpansionPackMgr.MakePackFilePath(pi.id) });
            }
        }

        // 收集每个扩展包的字节数
        long[] Lens = new long[packItems.Count]; 
        long lTotalLen = 0;
        for (int i = 0; i < packItems.Count; ++i)
        {
            string strPackPath = packItems[i].Path;
            FileInfo fi = new FileInfo(strPackPath);
            if (fi.Exists)
            {
                Lens[i] = fi.Length;
                lTotalLen += fi.Length;
            }
        }

        long lProcessedLen = 0;
        for (int i = 0; i < packItems.Count; ++i)
        {
            var packItem = packItems[i];

            double dProgressBegin = (double)lProcessedLen / lTotalLen;
            double dProgressEnd = (double)(lProcessedLen + Lens[i]) / lTotalLen;

            var ret = Patcher_localupdate(packItem.Path, packItem.ID, dProgressBegin, dProgressEnd, false);
            if (ret == e_ErrorCode.OK)
            {
                CGame.Instance.ExpansionPackMgr.OnInstallSucceeded(packItem.ID);
            }
            else if (ret == e_ErrorCode.Restart)
            {
                ErrCode = e_ErrorCode.Restart;
                return;
            }
            else
            {
                ExpansionPackInfo packInfo;
                if (CGame.Instance.ExpansionPackMgr.FindPackInfo(packItem.ID, out packInfo))
                {
                    CGame.Instance.ExpansionPackMgr.SetPackStateType(packItems[i].ID, ExpansionPackStateType.None);
                    CGame.Instance.ExpansionPackMgr.SaveRecord();

                    // install failed, pop message box
                    string strErr = string.Format(GameUpdateManager.instance.stringTable["expansion pack {0} installation failed"], packInfo.name);
                    GameEngine.Instance.Itc.SyncRun(
                        UpdateMessageBox.Pop(strErr, UpdateMessageBox.MessageBoxType.OK).GetEnumerator());
                }
            }

            lProcessedLen += Lens[i];
        }
    }

    private static string CalcFileMd5AndSize(string strFilePath, out long nFileSize)
    {
        try
        {
            var md5 = MD5.Create();

            using (var fileStream = File.OpenRead(strFilePath))
            {
                nFileSize = fileStream.Length;
                var hash = md5.ComputeHash(fileStream);
                return BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
            }
        }
        catch (IOException ioe)
        {
            nFileSize = 0;
            Debug.LogException(ioe);
            return string.Empty;
        }
    }

    private static string CalcFileMd5(string strFilePath)
    {
        long unused;
        return CalcFileMd5AndSize(strFilePath, out unused);
    }

    static IEnumerator PopMessageBoxCoroutine(string strMsg, UpdateMessageBox.MessageBoxType eType, CReturnTuple<UpdateMessageBox.MessageBoxResult> ret)
    {
        var iter = UpdateMessageBox.Pop(strMsg, eType, ret).GetEnumerator();
        while (iter.MoveNext())
        {
            yield return iter.Current;
        }
    }

    private static CPatcher.RownloadFileResumableOnceRet downloadFileResumableOnce(string strUrl, string strLocalPath, IntPtr callbackParam, SDownloadFileCallback callback)
    {
        var downloader = new Downloader.FileDownloader();

        bool bHasStart = false;
        bool bCancel = false;
        downloader.ProgressChanged += (object sender, Downloader.DownloadEventArgs arg) =>
        {
            if (!bHasStart)
            {
                bHasStart = true;
                if (callback.OnFileStart != IntPtr.Zero)
                {
                    SDownloadFileCallback.Patcher_downloadFile_callOnFileStart(callback.OnFileStart, callbackParam, arg.TotalFileSize);
                }
            }

            if (callback.OnProgressChange != IntPtr.Zero)
            {
                bool bOK = SDownloadFileCallback.Patcher_downloadFile_callOnProgressChange(callback.OnProgressChange, callbackParam, arg.CurrentFileSize);
                if (!bOK)
                {
                    bCancel = true;
                    downloader.Cancel();
                }
            }
        };

        downloader.DownloadComplete += (sender, arg) =>
        {
            if (callback.OnFileDone != IntPtr.Zero)
            {
                SDownloadFileCallback.Patcher_downloadFile_callOnFileDone(callback.OnFileDone, callbackParam);
            }
        };

        try
        {
            downloader.Download(strUrl, strLocalPath, true);
            return bCancel ? CPatcher.RownloadFileResumableOnceRet.Fail : CPatcher.RownloadFileResumableOnceRet.OK;
        }
        catch (WebException wex)
        {
            int iErrCode1 = (int)wex.Status;
            int iErrCode2 = wex.Response == null ? 0 : (int)((HttpWebResponse)wex.Response).StatusCode;

            if (GameUpdateManager.instance.IsProcessJustResumed())
            {
                Debug.Log("downloadFileResumable retry because IsProcessJustResumed");
                return CPatcher.RownloadFileResumableOnceRet.Retry;
            }

            if (callback.OnNetError != IntPtr.Zero)
            {
                SDownloadFileCallback.Patcher_downloadFile_callOnNetError(callback.OnNetError, callbackParam, iErrCode1, iErrCode2);
            }
            Debug.LogException(wex);
            return CPatcher.RownloadFileResumableOnceRet.Fail;
        }
        catch (UnauthorizedAccessException ioe) // file in use unable to write
        {
            if (callback.OnRetError != IntPtr.Zero)
            {
                SDownloadFileCallback.Patcher_downloadFile_callOnRetError(callback.OnRetError, callbackParam, (int)SDownloadFileCallback.e_ErrorCode.ERR_CREATE_FILE);
            }
            Debug.LogException(ioe);
            return CPatcher.RownloadFileResumableOnceRet.Fail;
        }
        catch (ArgumentException e) // probabaly when download thread aborting
        {
            if (callback.OnRetError != IntPtr.Zero)
            {
                SDownloadFileCallback.Patcher_downloadFile_callOnRetError(callback.OnRetError, callbackParam, (int)SDownloadFileCallback.e_ErrorCode.ERR_CREATE_FILE);
            }
            Debug.LogException(e);
            return CPatcher.RownloadFileResumableOnceRet.Fail;
        }
        catch (Exception ex)
        {
            if (callback.OnRetError != IntPtr.Zero)
            {
                SDownloadFileCallback.Patcher_downloadFile_callOnRetError(callback.OnRetError, callbackParam, (int)SDownloadFileCallback.e_ErrorCode.ERR_UNKNOWN);
            }
            Debug.LogException(ex);
            return CPatcher.RownloadFileResumableOnceRet.Fail;
        }
    }

    CPatcher()
    {
        InitReversePInvoke();
    }

    //////////////////////////////////////////////////////////////////////////
    
    List<object> m_callbackList = new List<object>();

    private SPatcherConfig m_config;
    private string m_strResBaseRelativePath;

    private bool m_bSubThreadMode;
    
    // lock
    object m_locker = new object();
    Thread m_thread = null;

}

/*
 * Declares the signatures that the native patcher library uses to call back into managed code, and
 * the imports that register those callbacks with it. The CPatcher constructor runs
 * InitReversePInvoke, which creates one delegate per signature, keeps it in m_callbackList through
 * AddRef so it stays reachable while native code holds its pointer, and passes it to the matching
 * Patcher_init_* import. Strings cross as UTF-16 wide strings except the MD5 text, and bools cross
 * as single bytes.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public partial class CPatcher
{
    delegate void Delegate_setTotalProgress(double dTotalProgress);

    delegate void Delegate_setCurrentProgress(double dCurrentProgress);

    delegate void Delegate_setStatusText([MarshalAs(UnmanagedType.LPWStr)] string strStateText);

    delegate void Delegate_setErrorText([MarshalAs(UnmanagedType.LPWStr)] string strErrText);

    /// <summary>
    /// pFunc and iUserData come from native code and are handed back unchanged with each file path
    /// found directly in strDirFullPath; a missing directory produces no calls.
    /// </summary>
    delegate void Delegate_forEachFile([MarshalAs(UnmanagedType.LPWStr)] string strDirFullPath, IntPtr iUserData, IntPtr pFunc);

    /// <summary>
    /// A false result means the download was cancelled through OnProgressChange or failed; failures
    /// are first reported through OnNetError or OnRetError when those pointers are set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    delegate bool Delegate_downloadFile(
        [MarshalAs(UnmanagedType.LPWStr)] string strUrl,
        [MarshalAs(UnmanagedType.LPWStr)] string strLocalFullPath,
        int iTimeout,
        IntPtr callbackParam, SDownloadFileCallback dfcb);

    /// <summary>
    /// strMd5 is narrow text and is compared against a lowercase hex digest, so a local file whose
    /// hash matches is reported as started and done without being downloaded again.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    delegate bool Delegate_downloadFileResumable(
        [MarshalAs(UnmanagedType.LPWStr)] string strUrl,
        [MarshalAs(UnmanagedType.LPWStr)] string strLocalPath,
        [MarshalAs(UnmanagedType.LPStr)] string strMd5,
        IntPtr pParam, SDownloadFileCallback dfcb);

    [return: MarshalAs(UnmanagedType.I1)]
    delegate bool Delegate_checkDiskFreeSpace([MarshalAs(UnmanagedType.LPWStr)] string strFullPath, ulong nSize);

    /// <summary>
    /// In sub-thread mode the call blocks until the main thread's box returns a result; otherwise
    /// it shows the box and returns None at once.
    /// </summary>
    delegate UpdateMessageBox.MessageBoxResult Delegate_popMessageBox([MarshalAs(UnmanagedType.LPWStr)] string strMsg, UpdateMessageBox.MessageBoxType eType);

    [return: MarshalAs(UnmanagedType.I1)]
    delegate bool Delegate_needConfirmWirelessDownloading([MarshalAs(UnmanagedType.I1)] out bool bCanDownload);

    delegate void Delegate_setConfirmWirelessDownloadingResult([MarshalAs(UnmanagedType.I1)] bool bCanDownload);

    [return: MarshalAs(UnmanagedType.I1)]
    delegate bool Delegate_clearInstalledExpansionPack();

    [return: MarshalAs(UnmanagedType.I1)]
    delegate bool Delegate_copyResBaseFiles();

    [return: MarshalAs(UnmanagedType.LPWStr)]
    delegate string Delegate_transPath([MarshalAs(UnmanagedType.LPWStr)] string strPath);

    delegate void Delegate_deleteSepAbDir();

    /// <summary>
    /// Each registration below is called exactly once, from InitReversePInvoke in the constructor.
    /// </summary>
    [DllImport(_dllName)]
    static private extern void Patcher_init_setTotalProgress(Delegate_setTotalProgress func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_setCurrentProgress(Delegate_setCurrentProgress func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_setStatusText(Delegate_setStatusText func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_setErrorText(Delegate_setErrorText func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_forEachFile(Delegate_forEachFile func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_downloadFile(Delegate_downloadFile func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_downloadFileResumable(Delegate_downloadFileResumable func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_checkDiskFreeSpace(Delegate_checkDiskFreeSpace func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_popMessageBox(Delegate_popMessageBox func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_needConfirmWirelessDownloading(Delegate_needConfirmWirelessDownloading func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_setConfirmWirelessDownloadingResult(Delegate_setConfirmWirelessDownloadingResult func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_clearInstalledExpansionPack(Delegate_clearInstalledExpansionPack func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_copyResBaseFiles(Delegate_copyResBaseFiles func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_transPath(Delegate_transPath func);
    [DllImport(_dllName)]
    static private extern void Patcher_init_deleteSepAbDir(Delegate_deleteSepAbDir func);
}

/*
 * Logs the result of each expansion-pack download and install with the pack id, the success flag
 * and, for downloads, the error code. Init subscribes to the manager's end callbacks and Release
 * removes them; calling Init twice logs each event twice.
 */
using UnityEngine;

/// <summary>Reports the end of expansion-pack downloads and installs to the log.</summary>
public class ECExpansionPackNotify
{
    public void Init()
    {
        CGame.Instance.ExpansionPackMgr.onDownloadEndCallback += OnDownloadEnd;
        CGame.Instance.ExpansionPackMgr.onInstallEndCallback += OnInstallEnd;
    }

    public void Release()
    {
        CGame.Instance.ExpansionPackMgr.onDownloadEndCallback -= OnDownloadEnd;
        CGame.Instance.ExpansionPackMgr.onInstallEndCallback -= OnInstallEnd;
    }

    private void OnDownloadEnd(string id, bool isSuccess, int err)
    {
        Debug.Log(string.Format("expansion pack {0} download end: {1} ({2})", id, isSuccess, err));
    }

    private void OnInstallEnd(string id, bool isSuccess)
    {
        Debug.Log(string.Format("expansion pack {0} install end: {1}", id, isSuccess));
    }
}

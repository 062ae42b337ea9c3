using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// The update step that runs before the game starts: the program update, then the resource
/// patch, with the texts, the minimum resource version and the flags that they share.
/// </summary>
public class GameUpdateManager
{
    public static readonly GameUpdateManager instance = new GameUpdateManager();

    public PatcherSpace.StringTable stringTable = new PatcherSpace.StringTable();

    public bool noResourceUpdate;

    public bool noProgramUpdate;

    public CPatcher.SVersionInfo minimumResourceVersion = CPatcher.SVersionInfo.MakeInvalid();

    public StopScreenSleepReason stopScreenSleepReason;

    // The player's answer to downloading over mobile data; null until asked.
    private bool? m_wirelessDownloadConfirmed;

    public IEnumerable UpdateCoroutine()
    {
        TextAsset stringtableAsset = Resources.Load("patcher/stringtable", typeof(TextAsset)) as TextAsset;
        if (stringtableAsset != null)
        {
            stringTable.LoadText(stringtableAsset.text);
        }
        Debug.Log(string.Format("update step: program update {0}, resource update {1}", noProgramUpdate ? "off" : "on", noResourceUpdate ? "off" : "on"));
        if (!noProgramUpdate)
        {
            CReturnTuple<ProgrameUpdateResult> programResult = new CReturnTuple<ProgrameUpdateResult>();
            foreach (object i in ProgramUpdate.UpdateCoroutine(programResult))
            {
                yield return i;
            }
            Debug.Log("program update: " + programResult.value_0);
        }
        // The program update may turn the resource update off (skipupdate_version).
        CReturnTuple<bool> resourceResult = new CReturnTuple<bool>();
        foreach (object i in ResourceUpdate.UpdateCoroutine(noResourceUpdate, resourceResult))
        {
            yield return i;
        }
        Debug.Log("resource update: " + resourceResult.value_0);
    }

    public bool NeedConfirmWirelessDownloading(out bool bCanDownload)
    {
        if (Application.internetReachability != NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            bCanDownload = true;
            return false;
        }
        bCanDownload = m_wirelessDownloadConfirmed ?? false;
        return !m_wirelessDownloadConfirmed.HasValue;
    }

    public void SetConfirmWirelessDownloadingResult(bool bCanDownload)
    {
        m_wirelessDownloadConfirmed = bCanDownload;
    }

    /// <summary>A path that the patcher gives relative to the outer data, made full.</summary>
    public string TransPath(string strPath)
    {
        if (Path.IsPathRooted(strPath))
            return strPath;
        return Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath, strPath).Replace('\\', '/');
    }

    public bool IsProcessJustResumed()
    {
        return EntryPointCache.IsJustResumed();
    }
}

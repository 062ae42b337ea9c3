/*
 * Compares the local program version with a version description fetched from a server, then
 * installs a newer build through a launcher or opens a download page. UpdateCoroutine drives the
 * whole flow. It reads the local version and fetches the version XML through
 * DownloadProgramNewestVersionInfo, cycling through numbered URLs with the shared urlIdx. It
 * parses the reply into a ProgramVersionParam, publishes fields to PlatformConfig and
 * GameUpdateManager, asks the user, and hands off to UpdateProgram and InstallCoroutine. Nested
 * steps are IEnumerables run with foreach, yielding null once per frame, and they report outcomes
 * by writing into CReturnTuple objects rather than returning them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml;
using XmlUtility;
using PatcherSpace;

/// <summary>
/// Local program version from local_version.xml: the numeric version, plus the description name
/// shown in the panel and the description content.
/// </summary>
public struct ProgramVersionInfo
{
    public readonly int version;
    public readonly string descriptionName;
    public readonly string descriptionContent;

    public ProgramVersionInfo(int version, string descriptionName, string descriptionContent)
    {
        this.version = version;
        this.descriptionName = descriptionName;
        this.descriptionContent = descriptionContent;
    }
}

/// <summary>
/// Values parsed from the server's version XML; filled by UpdateCoroutine and read by UpdateProgram
/// and InstallCoroutine.
/// </summary>
class ProgramVersionParam
{
    public int newestVersion;
    public string newestVersionShowName;
    public int compatibleVersion;
    public string minimumResourceVersion;
    public string updateMethod;
    public string updateUrl;
}

public class ProgramUpdate
{
    /// <summary>
    /// Selects the URL attribute to try: 0 reads "url", 1 reads "url1", and so on. It is set to -1
    /// when the next attribute is missing, so the caller's increment wraps it to 0. It is static,
    /// so a later check starts from the URL that last succeeded.
    /// </summary>
    public static int urlIdx = 0;
    /// <summary>
    /// Text of the server's version/notice element, or empty when that element is absent.
    /// </summary>
    public static string notice;
    
    /// <summary>
    /// result becomes Skip when the user stops retrying or the minimum resource version is invalid,
    /// and Success when an optional update is declined or the install succeeds. It becomes Fail
    /// when the install fails, and stays NotSuccess when the local version is already newest.
    /// </summary>
    public static IEnumerable UpdateCoroutine(CReturnTuple<ProgrameUpdateResult> result)
    {
        result.value_0 = ProgrameUpdateResult.NotSuccess;
        ProgramVersionInfo localVersionInfo = GetProgramCurrentVersionInfo();
        Debug.Log(string.Format("local version: {0}", localVersionInfo.version));

        // The panel may be null; every later use of it is guarded.
        UIPanelUpdate updatePanel = ECUpdateUIManagerInstance.Value.CreateDialog<UIPanelUpdate>("Panel_Updata");

        if (updatePanel != null)
        {
            updatePanel.sub_programTextGroup.SetActive(true);
            updatePanel.sub_resourceTextGroup.SetActive(false);
            updatePanel.sub_progress.sliderValue = 1.0f;
            updatePanel.sub_progressText.text = string.Empty;
            updatePanel.sub_programLocalVersion.text = localVersionInfo.descriptionName;
            updatePanel.sub_programNewestVersion.text = string.Empty;
            updatePanel.sub_statusText.text = GameUpdateManager.instance.stringTable["checking for update"];
        }
        CReturnTuple<bool, string> getVersionResult = new CReturnTuple<bool, string>();
        while(true)
        {
            foreach(var ret in DownloadProgramNewestVersionInfo(getVersionResult))
            {
                yield return null;
            }

            if(getVersionResult.value_0)
            {
                break;
            }

            // Traced with attributes url and url1: url fails, then url1 fails, then url2 is
            // missing and urlIdx becomes -1. The increment gives 0 and the user is asked, and YES
            // starts over from url.
            if(++urlIdx == 0)
            {
                CReturnTuple<UpdateMessageBox.MessageBoxResult> msgBoxRet = new CReturnTuple<UpdateMessageBox.MessageBoxResult>();

                foreach(var _ in UpdateMessageBox.Pop(GameUpdateManager.instance.stringTable["failed to check for update. retry ?"], UpdateMessageBox.MessageBoxType.YES_NO, msgBoxRet))
                {
                    yield return null;
                }

                if(msgBoxRet.value_0 == UpdateMessageBox.MessageBoxResult.YES)
                {
                    continue;
                }

                result.value_0 = ProgrameUpdateResult.Skip;
                if (updatePanel != null)
                    ECUpdateUIManagerInstance.Value.DestroyDialog(updatePanel);

                yield break;
            }
        }

        string newestVersionInfo = getVersionResult.value_1;

        ProgramVersionParam versionParam = new ProgramVersionParam();
        Exception error = null;
        // Only the four exception types below become an error box; any other exception propagates
        // out of the coroutine.
        try
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver set, external resources that the document references are not
            // resolved.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(newestVersionInfo);

            XmlElement versionNode = xmlDocument["version"];

            // Missing elements or attributes surface as NullReferenceException, and bad numbers as
            // FormatException or OverflowException from Convert.ToInt32.
            versionParam.newestVersion = Convert.ToInt32(versionNode.Attributes["value"].Value);
            // An unparsable compatible_version leaves 0, which can never force an update.
            int.TryParse(versionNode.Attributes["compatible_version"].Value, out versionParam.compatibleVersion);
            versionParam.minimumResourceVersion = versionNode.Attributes["minimum_resource_version"].Value;
            versionParam.updateMethod = versionNode["update"].Attributes["method"].Value;

            var noticeNode = xmlDocument.SelectSingleNode("/version/notice");
            notice = (noticeNode != null) ? Convert.ToString(xmlDocument["version"]["notice"].Attributes["text"].Value) : string.Empty;

            versionParam.updateUrl = versionNode["update"].Attributes["url"].Value;

            XmlElement descriptionNode = versionNode["description"];
            versionParam.newestVersionShowName = descriptionNode.Attributes["name"].Value;
            // ResourceID must be set before UpdatePlatform, which clears PlatformConfig's caches
            // only when ResourceID is non-null. Later config lookups then use the platform key
            // with the resource id appended.
            PlatformConfig.ProgramVersionName = versionParam.newestVersionShowName;
            PlatformConfig.ProgramNotice = descriptionNode.Attributes["content"].Value;
            PlatformConfig.ResourceID = versionNode.Attributes["resource_id"];
            PlatformConfig.UpdatePlatform();

            // Defaults to int.MaxValue, so the flag stays off when the attribute is absent. A
            // value that fails to parse becomes 0 and is rejected by the > 0 check. e.g.
            // skipupdate_version 120 with local version 125 sets noResourceUpdate.
            int skipupdateVersion = int.MaxValue;
            var skipupdateVersionNode = versionNode.Attributes["skipupdate_version"];
            if (skipupdateVersionNode != null)
            {
                int.TryParse(skipupdateVersionNode.Value, out skipupdateVersion);
            }

            if (skipupdateVersion > 0 && localVersionInfo.version >= skipupdateVersion)
                GameUpdateManager.instance.noResourceUpdate = true;
        }
        catch(XmlException e)
        {
            error = e;
        }
        catch(NullReferenceException e)
        {
            error = e;
        }
        catch(FormatException e)
        {
            error = e;
        }
        catch(OverflowException e)
        {
            error = e;
        }

        if(error != null)
        {
            foreach (var _ in UpdateMessageBox.Pop(GameUpdateManager.instance.stringTable["update server has error"], UpdateMessageBox.MessageBoxType.OK)) yield return null;

            Debug.LogException(error);

            // After the error box, a float.MaxValue wait is yielded to the driver, so a driver
            // that honours WaitForSeconds goes no further.
            yield return new WaitForSeconds(float.MaxValue);
        }

        GameUpdateManager.instance.minimumResourceVersion = CPatcher.SVersionInfo.FromString(versionParam.minimumResourceVersion);

        
        // An invalid minimum resource version ends the check with Skip before any install step.
        if(!GameUpdateManager.instance.minimumResourceVersion.IsValid())
        {
            result.value_0 = ProgrameUpdateResult.Skip;
            if (updatePanel != null)
                ECUpdateUIManagerInstance.Value.DestroyDialog(updatePanel);

            yield break;
        }

        if (updatePanel != null)
            updatePanel.sub_programNewestVersion.text = versionParam.newestVersionShowName;

        // Runs whether or not a newer version exists, with the same directory and installer name
        // that InstallCoroutine gives the launcher.
        CFileSystem.ClearDirExceptForSubFileOrDir(MakeLauncherTempDir(), MakeLocalPackName(versionParam.newestVersion), false);

        // When the newest version is not above the local one, nothing is installed and result
        // keeps the NotSuccess set at the start.
        if(versionParam.newestVersion > localVersionInfo.version)
        {
            Debug.Log(string.Format("has new version: {0}", versionParam.newestVersion));

            // e.g. local 100 and newest 105: compatible_version 103 makes the update mandatory
            // behind an OK-only box, while compatible_version 100 offers a YES/NO choice.
            if (versionParam.compatibleVersion > localVersionInfo.version)
            {
                string msg = string.Format(GameUpdateManager.instance.stringTable["has required new version: {0}. update now"],
                                           versionParam.newestVersionShowName);

                CReturnTuple<UpdateMessageBox.MessageBoxResult> msgBoxRet = new CReturnTuple<UpdateMessageBox.MessageBoxResult>();

                foreach (var _ in UpdateMessageBox.Pop(msg, UpdateMessageBox.MessageBoxType.OK, msgBoxRet)) yield return null;
            }
            else
            {
                string msg = string.Format(GameUpdateManager.instance.stringTable["has compatible new version: {0}. update now ?"],
                                           versionParam.newestVersionShowName);

                CReturnTuple<UpdateMessageBox.MessageBoxResult> msgBoxRet = new CReturnTuple<UpdateMessageBox.MessageBoxResult>();

                foreach (var _ in UpdateMessageBox.Pop(msg, UpdateMessageBox.MessageBoxType.YES_NO, msgBoxRet)) yield return null;

                // Declining an optional update is reported as Success.
                if (msgBoxRet.value_0 == UpdateMessageBox.MessageBoxResult.NO)
                {
                    result.value_0 = ProgrameUpdateResult.Success;

                    if (updatePanel != null)
                        ECUpdateUIManagerInstance.Value.DestroyDialog(updatePanel);

                    yield break;
                }
            }

            foreach (var _ in UpdateProgram(versionParam, updatePanel, result)) yield return null;

            // Fail can only come from InstallCoroutine; the open_url path exits the game and
            // leaves NotSuccess.
            if (result.value_0 == ProgrameUpdateResult.Fail)
            {
                Debug.Log("UpdateCoroutine failed");
                yield return new WaitForSeconds(float.MaxValue);
            }
        }

        if (updatePanel != null)
            ECUpdateUIManagerInstance.Value.DestroyDialog(updatePanel);
    }

    /// <summary>
    /// Reads only the numeric version from local_version.xml in streaming assets; load and parse
    /// errors are not caught here.
    /// </summary>
    public static int GetProgramCurrentVersion()
    {
        XmlDocument versionDocument = new XmlDocument();
        versionDocument.LoadXml(StreamingAssetHelper.ReadFileText(Path.Combine("config", "local_version.xml")));

        XmlElement versionNode = versionDocument["version"];
        int localVersion = Convert.ToInt32(versionNode.Attributes["value"].Value);
        return localVersion;
    }

    /// <summary>
    /// Reads the same file as GetProgramCurrentVersion, but also requires the description name and
    /// content attributes.
    /// </summary>
    public static ProgramVersionInfo GetProgramCurrentVersionInfo()
    {
        XmlDocument versionDocument = new XmlDocument();
        versionDocument.LoadXml(StreamingAssetHelper.ReadFileText(Path.Combine("config", "local_version.xml")));

        XmlElement versionNode = versionDocument["version"];
        int localVersion = Convert.ToInt32(versionNode.Attributes["value"].Value);
        string versionName = versionNode["description"].Attributes["name"].Value;
        string content = versionNode["description"].Attributes["content"].Value;
        return new ProgramVersionInfo(localVersion, versionName, content);
    }

    /// <summary>
    /// value_0 starts false, and only the download call can change it.
    /// </summary>
    private static IEnumerable DownloadProgramNewestVersionInfo(CReturnTuple<bool, string> result)
    {
        result.value_0 = false;

        XmlNode node = PlatformConfig.GetConfig("program_get_version");

        string method = node.Attributes["method"].Value;
        if(method == "get_by_url")
        {
            string attr = "url";
            // e.g. urlIdx 2 reads the attribute "url2".
            if (urlIdx > 0) attr += urlIdx;
            XmlAttribute urlAttr = node.Attributes[attr];
            string url;
            if (urlAttr == null)
            {
                urlIdx = -1;
                result.value_0 = false;
                yield break;
            }
            else
            {
                url = urlAttr.Value;
            }

            XmlNode programId;
            PlatformConfig.GetAllConfig(out programId);
            // The program_id from all_platform_config.xml is spliced in: every occurrence of
            // "version" becomes "version-" plus the id, e.g. "app/version.xml" with id 7 becomes
            // "app/version-7.xml".
            if (programId != null && programId.Value.Length > 0)
            {
                url = url.Replace("version", "version-" + programId.Value);
            }
            foreach (var _ in NetwokManager.AsyncDownloadUTF8FileByUrl(url, 5000, result)) yield return null;

        }
        else
        {
            // An unknown method throws through UpdateCoroutine's foreach instead of being reported
            // through result.
            throw new Exception(string.Format("Unsupported program_get_version method: {0}", method));
        }
    }

    /// <summary>
    /// Dispatches on the server's update method. "install" runs InstallCoroutine, "open_url" opens
    /// updateUrl and exits the game, and anything else throws.
    /// </summary>
    private static IEnumerable UpdateProgram(ProgramVersionParam versionParam, UIPanelUpdate updatePanel, CReturnTuple<ProgrameUpdateResult> result)
    {
        result.value_0 = ProgrameUpdateResult.NotSuccess;

        string method = versionParam.updateMethod;
        if(method == "install")
        {
            foreach(var ret in InstallCoroutine(versionParam, updatePanel, result))
            {
                yield return ret;
            }
        }
        else if(method == "open_url")
        {
            Application.OpenURL(versionParam.updateUrl);
            CGame.Instance.Exit();
            yield break;
        }
        else
        {
            throw new Exception("unsupported program_update method: " + method);
        }
    }

    private static IEnumerable InstallCoroutine(ProgramVersionParam versionParam, UIPanelUpdate updatePanel, CReturnTuple<ProgrameUpdateResult> result)
    {
        result.value_0 = ProgrameUpdateResult.NotSuccess;

        // Only the Windows player installs automatically; every other platform shows a message and
        // returns Fail.
        if (Application.platform != RuntimePlatform.WindowsPlayer)
        {
            if (updatePanel != null)
            {
                updatePanel.sub_statusText.text = GameUpdateManager.instance.stringTable["auto update not supported"];
            }

            foreach (var _ in UpdateMessageBox.Pop(GameUpdateManager.instance.stringTable["auto update not supported, please update manually"], UpdateMessageBox.MessageBoxType.OK))
                yield return null;

            result.value_0 = ProgrameUpdateResult.Fail;

            yield break;
        }

        yield return null;

        // Config handed to the launcher, reusing the temp directory and installer name that
        // UpdateCoroutine passes to its cleanup call.
        CLauncher.SConfig launcherConfig;
        launcherConfig.StrTab = GameUpdateManager.instance.stringTable;
        launcherConfig.TempDir = MakeLauncherTempDir();
        launcherConfig.TargetVer = versionParam.newestVersion;
        launcherConfig.PackUrl = versionParam.updateUrl;
        launcherConfig.LocalPackName = MakeLocalPackName(versionParam.newestVersion);

        CLauncher.Instance.Init(launcherConfig);
        // Exceptions passed to this callback are only logged; the outcome is read later from
        // ErrCode.
        CLauncher.Instance.StartInstall(e =>
        {
            Debug.LogException(e);
        });

        // The loop ends only after IsBusy has returned false on two polled frames, which need not
        // be consecutive; each pass refreshes the panel.
        int toFinish = 2;

        while(toFinish > 0)
        {
            if(!CLauncher.Instance.IsBusy()) --toFinish;

            if (updatePanel != null)
            {
                updatePanel.sub_progress.sliderValue = CLauncher.Instance.TotalProgress;
                updatePanel.sub_statusText.text = CLauncher.Instance.StateText;

                long size = CLauncher.Instance.TotalSize;
                // e.g. TotalSize 10485760 at progress 0.5 shows "5.0 MB/10.0 MB", and a size of 0
                // or less shows nothing.
                updatePanel.sub_progressText.text = (size > 0)
                                                        ? (FormatFileSize((long) (size*CLauncher.Instance.TotalProgress)) + "/" + FormatFileSize(size))
                                                        : string.Empty;
            }

            yield return null;
        }

        var errorCode = CLauncher.Instance.ErrCode;

        // Every code other than OK yields Fail, but only Fail shows a box; any other code ends the
        // enumeration without one.
        result.value_0 = (errorCode == CLauncher.e_ErrorCode.OK) ? ProgrameUpdateResult.Success : ProgrameUpdateResult.Fail;

        if(errorCode == CLauncher.e_ErrorCode.OK)
        {
            // On OK the game exits right after result is set.
            CGame.Instance.Exit();
            yield break;
        }
        else if(errorCode == CLauncher.e_ErrorCode.Fail)
        {
            foreach (var ret in UpdateMessageBox.Pop(GameUpdateManager.instance.stringTable["update failed"], UpdateMessageBox.MessageBoxType.OK))
                yield return ret;

            yield return new WaitForSeconds(float.MaxValue);
        }


    }

    /// <summary>
    /// Divides by 1024 until the value is below 1024 or the unit reaches GB, and prints one
    /// decimal: 1536 gives "1.5 KB", 5 gives "5.0 B", and 2^40 stays "1024.0 GB".
    /// </summary>
    private static string FormatFileSize(long size)
    {
        string[] unitArray = new[] {"B", "KB", "MB", "GB"};
        double resultSize = size;
        int unitIdx = 0;

        while(resultSize >= 1024 && unitIdx + 1 < unitArray.Length)
        {
            ++unitIdx;
            resultSize /= 1024;
        }

        return string.Format("{0:0.0} {1}", resultSize, unitArray[unitIdx]);
    }

    private static string MakeLauncherTempDir()
    {
        return Application.dataPath + "/../temp/launcher";
    }

    /// <summary>
    /// e.g. version 105 gives "installer_105.exe".
    /// </summary>
    private static string MakeLocalPackName(int targetVer)
    {
        return "installer_" + targetVer + ".exe";
    }
}

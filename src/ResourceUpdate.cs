/*
 * Runs the resource patch flow as a Unity coroutine. It builds the patcher config from engine data
 * paths, a bundled string table and the "resource_update" platform config node, sets up the shared
 * CPatcher instance and shows an update panel. It then runs an init stage and, optionally, an
 * auto-update stage through RunPatcherStage, which polls the patcher and refreshes the panel. The
 * whole sequence repeats while the patcher reports Restart, and each stage reports success back
 * through result.value_0.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using UnityEngine;

public static class ResourceUpdate
{
    public static IEnumerable UpdateCoroutine(bool bSkipResourceUpdate, CReturnTuple<bool> result)
    {
        CPatcher.SPatcherConfig config;
        config.MiniVer = GameUpdateManager.instance.minimumResourceVersion;
        config.ResPath = GameEngine.Instance.DataMgr.OuterDataFullPath;
        TextAsset stringtableAsset = Resources.Load("patcher/stringtable", typeof(TextAsset)) as TextAsset;
        string stringTable = stringtableAsset ? stringtableAsset.text : string.Empty;
        // The string table is forced to begin with U+FEFF (65279). A missing or empty asset ends
        // up as that single character.
        if (stringTable.Length == 0 || stringTable[0] != 65279)
        {
            stringTable = '\ufeff' + stringTable;
        }
        XmlNode configXml = PlatformConfig.GetConfig("resource_update");
        config.ResBaseVer = LoadResBaseVersion();
        config.ResBasePath = GameEngine.Instance.DataMgr.InnerDataFullPath;
        config.StrTabContent = stringTable;
        config.PackExt = configXml.Attributes["packext"].Value;
        config.Project = configXml.Attributes["project"].Value;
        // When the URL index is above zero, it is appended to the attribute name. For example,
        // index 2 reads "address2" and "importantlist2", while index 0 reads the plain names.
        // These attributes must be present on the node; only packdownloadurl is optional and falls
        // back to empty.
        string strAttr = "address";
        if (ProgramUpdate.urlIdx > 0)
        {
            strAttr += ProgramUpdate.urlIdx;
        }
        config.Addr = configXml.Attributes[strAttr].Value;
        strAttr = "importantlist";
        if (ProgramUpdate.urlIdx > 0)
        {
            strAttr += ProgramUpdate.urlIdx;
        }
        config.ImportantList = configXml.Attributes[strAttr].Value;
        XmlAttribute packdownloadurlNode = configXml.Attributes["packdownloadurl"];
        config.PackDownloadUrl = packdownloadurlNode != null ? packdownloadurlNode.Value : string.Empty;
        CPatcher.instance.Setup(config, GameEngine.Instance.DataMgr.InnerDataPath);
        // The panel may be null. Every panel access below, including the final DestroyDialog, is
        // guarded by a null check.
        UIPanelUpdate updatePanel = ECUpdateUIManagerInstance.Value.CreateDialog<UIPanelUpdate>("Panel_Updata");
        if (updatePanel != null)
        {
            updatePanel.sub_programTextGroup.SetActive(false);
            updatePanel.sub_resourceTextGroup.SetActive(true);
            updatePanel.sub_resourceLocalVersion.text = string.Empty;
            updatePanel.sub_resourceNewestVersion.text = string.Empty;
            updatePanel.sub_progress.sliderValue = 1f;
            updatePanel.sub_statusText.text = string.Empty;
            updatePanel.sub_progressText.text = string.Empty;
            updatePanel.gameObject.SetActive(true);
        }
        // Each pass re-runs Init0 and the init stage. The loop repeats only while the last stage
        // left ErrCode at Restart.
        do
        {
            Debug.Log("Start update stages");
            CGame.Instance.ExpansionPackMgr.Init0();
            foreach (var res in RunPatcherStage(updatePanel, () =>
            {
                CPatcher.instance.StartInitResource((e) =>
                {
                    Debug.LogException(e);
                });
            }, result))
            {
                yield return res;
            }
            // The update stage runs only when init ended OK and updates are not skipped. Any
            // result other than OK or Restart exits the game and ends this coroutine.
            if (CPatcher.instance.ErrCode == CPatcher.e_ErrorCode.OK && !bSkipResourceUpdate)
            {
                foreach (var res2 in RunPatcherStage(updatePanel, () =>
                {
                    CPatcher.instance.StartAutoUpdate((e) =>
                    {
                        Debug.LogException(e);
                    });
                }, result))
                {
                    // Stage items are replaced by null here, unlike the init loop above. As a
                    // result, a failed stage's long WaitForSeconds is not handed to the runner,
                    // and control reaches the error check on the next frame.
                    yield return null;
                }
                if (CPatcher.instance.ErrCode != CPatcher.e_ErrorCode.OK && CPatcher.instance.ErrCode != CPatcher.e_ErrorCode.Restart)
                {
                    CGame.Instance.Exit();
                    yield break;
                }
            }
        }
        while (CPatcher.instance.ErrCode == CPatcher.e_ErrorCode.Restart);
        if (updatePanel != null)
        {
            ECUpdateUIManagerInstance.Value.DestroyDialog(updatePanel);
        }
        yield break;
    }

    /// <summary>
    /// Clears the result, starts the stage and waits one frame. It then polls every frame until the
    /// patcher has reported not busy on two polls, which need not be consecutive, refreshing the
    /// panel on each poll. OK, Cancel and Restart count as success. Any other code logs details and
    /// yields a wait of float.MaxValue seconds, which stalls any caller that forwards it.
    /// </summary>
    private static IEnumerable RunPatcherStage(UIPanelUpdate updatePanel, Action stageAction, CReturnTuple<bool> result)
    {
        result.value_0 = false;
        stageAction();
        yield return null;
        int toFinish = 2;
        while (toFinish > 0)
        {
            if (!CPatcher.instance.IsBusy())
            {
                toFinish--;
            }
            if (updatePanel != null)
            {
                updatePanel.sub_resourceLocalVersion.text = CPatcher.instance.GetLocalVersion().ToString();
                updatePanel.sub_resourceNewestVersion.text = CPatcher.instance.GetServerVersion().ToString();
                double totalProgress = (double)CPatcher.instance.TotalProgress;
                updatePanel.sub_progress.sliderValue = (float)CPatcher.instance.TotalProgress;
                updatePanel.sub_statusText.text = CPatcher.instance.StateText;
                long totalSize = CPatcher.instance.getUpdateTotalSize();
                // Size text appears only during the Update stage with a known total. For example,
                // a total of 10485760 bytes at progress 0.25 gives "2.5 MB/10.0 MB".
                updatePanel.sub_progressText.text = ((totalSize > 0L && CPatcher.instance.getUpdateStage() == CPatcher.e_UpdateStage.Update) ? (FormatFileSize((long)((double)totalSize * totalProgress)) + "/" + FormatFileSize(totalSize)) : string.Empty);
            }
            yield return null;
        }
        CPatcher.e_ErrorCode errorCode = CPatcher.instance.ErrCode;
        if (errorCode == CPatcher.e_ErrorCode.OK || errorCode == CPatcher.e_ErrorCode.Cancel || errorCode == CPatcher.e_ErrorCode.Restart)
        {
            Debug.Log("Status: " + CPatcher.instance.StateText);
            result.value_0 = true;
        }
        else
        {
            result.value_0 = false;
            Debug.Log(CPatcher.instance.ErrCode);
            Debug.Log("Status: " + CPatcher.instance.StateText);
            Debug.Log("Error message: " + CPatcher.instance.ErrText);
            yield return new WaitForSeconds(float.MaxValue);
        }
        yield break;
    }

    private static string GetResBaseStreamingAssetPath()
    {
        return "res_base";
    }

    /// <summary>
    /// Expects &lt;version value="a.b.c"&gt; in res_base/res_base_version.xml, so "1.2.3" yields
    /// (1, 2, 3). XML, format, IO and isolated-storage errors fall back to 0.0.1. Other exceptions,
    /// such as a value with fewer than three parts, propagate to the caller.
    /// </summary>
    public static CPatcher.SVersionInfo LoadResBaseVersion()
    {
        try
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(StreamingAssetHelper.ReadFileText(Path.Combine(GetResBaseStreamingAssetPath(), "res_base_version.xml")));
            string value = ((XmlElement)xmlDocument["version"]).Attributes["value"].Value;
            string[] array = value.Split(new char[]
            {
                '.'
            });
            int major = Convert.ToInt32(array[0]);
            int minor = Convert.ToInt32(array[1]);
            int revision = Convert.ToInt32(array[2]);
            return new CPatcher.SVersionInfo(major, minor, revision);
        }
        catch (XmlException)
        {
        }
        catch (FormatException)
        {
        }
        catch (IOException)
        {
        }
        catch (System.IO.IsolatedStorage.IsolatedStorageException)
        {
        }
        return new CPatcher.SVersionInfo(0, 0, 1);
    }

    /// <summary>
    /// Divides by 1024 until the value drops below 1024 or the unit reaches GB. For example, 1536
    /// gives "1.5 KB", and 5 TB stays in GB as "5120.0 GB".
    /// </summary>
    private static string FormatFileSize(long size)
    {
        string[] array = new string[]
        {
            "B",
            "KB",
            "MB",
            "GB"
        };
        double num = (double)size;
        int num2 = 0;
        while (num >= 1024.0 && num2 + 1 < array.Length)
        {
            num2++;
            num /= 1024.0;
        }
        return string.Format("{0:0.0} {1}", num, array[num2]);
    }
}

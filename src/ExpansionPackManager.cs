/*
 * Tracks optional downloadable packs listed in a per-platform XML config and moves each through
 * the states None, Downloaded and Installed. A record map keyed by pack id, saved to record.xml
 * under the outer data path, holds the states; a pack with no record is None, and an id absent
 * from the list is Missing. Downloads run as DownloadManager tasks keyed by each pack's md5; when
 * a task finishes, its file is moved into the pack directory and recorded as Downloaded.
 * Installing runs a coroutine that waits for the patcher, then records Installed and deletes the
 * file. Init0 loads the records before Init builds the list and the tasks, and m_lock guards the
 * record map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Downloader;
using UnityEngine;
using PatcherSpace;

public class ExpansionPackManager
{
    public delegate void OnDownloadEndCallback(string id, bool isSuccess, int err);
    public delegate void OnInstallEndCallback(string id, bool isSuccess);

    /// <summary>
    /// Payload of DownloadEndEvent: the pack id, whether the file reached the pack directory, and
    /// the task's error code.
    /// </summary>
    public class DownloadEndEventArgs : EventArgs
    {
        public readonly string id;
        public readonly bool bSucceeded;
        public readonly DownloadTaskErrorCode errorCode;
        public DownloadEndEventArgs(string id, bool bSucceeded,
                DownloadTaskErrorCode errorCode)
        {
            this.id = id;
            this.bSucceeded = bSucceeded;
            this.errorCode = errorCode;
        }
    };

    /// <summary>
    /// Returns the manager held by CGame.Instance, not a static field of this class.
    /// </summary>
    public static ExpansionPackManager instance
    {
        get
        {
            return CGame.Instance.ExpansionPackMgr;
        }
    }

    public ExpansionPackManager()
    {
    }

    public event EventHandler<DownloadEndEventArgs> DownloadEndEvent;

    public void Init0()
    {
        LoadRecord();
    }

    /// <summary>
    /// Reads the pack list, creates the download manager on the temp directory, subscribes to task
    /// ends and registers one task per pack, keyed by md5 with its url.
    /// </summary>
    public void Init()
    {
        LoadExpansionPackData();

        m_downloadManager = new DownloadManager(GetDownloadTempDir());
        m_downloadManager.TaskEndEvent +=
            new EventHandler<DownloadManager.TaskEndArgs>(OnDownloadTaskEnd);

        foreach (ExpansionPackInfo info in PackInfoList)
        {
            m_downloadManager.AddTask(info.md5, info.url);
        }
    }    

    /// <summary>
    /// Reused to collect ids; it is filled under the lock and read after the lock is released.
    /// </summary>
    private List<string> m_strExpPackIDList = new List<string>(); //不用频繁销毁创建
    /// <summary>
    /// With a null id, gathers every pack recorded as Installed, calls this method once per id,
    /// then empties the shared list.
    /// </summary>
    public void SyncInstalledExpPackInfoToServer(string strExpPackID = null) //strExpPackID＝null sync  all
    {
        if (strExpPackID == null)
        {
            lock(m_lock)
            {
                foreach (var kvp in m_packRecordMap)
                {
                    if (kvp.Value.state == ExpansionPackRecordState.Installed)
                    {
                        m_strExpPackIDList.Add(kvp.Key);
                    }
                }
            }

            for (int i = 0; i < m_strExpPackIDList.Count; i++)
            {
                SyncInstalledExpPackInfoToServer(m_strExpPackIDList[i]);
            }

            if (m_strExpPackIDList.Count > 0)
            {
                m_strExpPackIDList.Clear();
            }
        }
        else
        { }
    }

    public string MakePackFilePath(string packId)
    {
        // Pack files are named by their id alone; CleanDownloadedDir relies on this to map a file
        // back to its pack.
        return Path.Combine(GetDownloadedDir(), packId);
    }

    public void LeaveGame()
    {
        m_downloadManager.PauseAllTask(true);
    }

    /// <summary>
    /// Linear search by id, returning the first match; on a miss the out value is a default
    /// ExpansionPackInfo with null fields and the result is false.
    /// </summary>
    public bool FindPackInfo(string strExpPackID, out ExpansionPackInfo expPackInfo)
    {
        for (int i = 0; i < PackInfoList.Count; i++)
        {
            if (PackInfoList[i].id == strExpPackID)
            {
                expPackInfo = PackInfoList[i];
                return true;
            }
        }
        expPackInfo = new ExpansionPackInfo();
        return false;
    }

    public ExpansionPackStateType GetPackStateType(string strExpPackID)
    {
        ExpansionPackInfo packInfo;
        if(!FindPackInfo(strExpPackID, out packInfo))
        {
            return ExpansionPackStateType.Missing;
        }

        return GetPackStateType(packInfo);
    }

    /// <summary>
    /// No record means None. Only Downloaded and Installed are expected; any other state, which
    /// LoadRecord can read from a stored integer, throws.
    /// </summary>
    public ExpansionPackStateType GetPackStateType(ExpansionPackInfo expPackInfo)
    {
        ExpansionPackRecord record;
        lock (m_lock)
        {
            if (!m_packRecordMap.TryGetValue(expPackInfo.id, out record))
            {
                return ExpansionPackStateType.None;
            }
        }
        switch (record.state)
        {
            case ExpansionPackRecordState.Downloaded:
                return ExpansionPackStateType.Downloaded;
            case ExpansionPackRecordState.Installed:
                return ExpansionPackStateType.Installed;
            default:
                throw new Exception("should not get here");
        }
    }

    // don't check if the package exists in 'downloaded directory'
    public bool SetPackStateType(string packId, ExpansionPackStateType newtype)
    {
        ExpansionPackInfo packInfo;
        if(!FindPackInfo(packId, out packInfo))
        {
            return false;
        }
        
        // Only changes memory; callers must call SaveRecord to persist it, as InstallCoroutine
        // does. None removes the record, and any other value throws.
        lock (m_lock)
        {
            switch (newtype)
            {
                case ExpansionPackStateType.Downloaded:
                    m_packRecordMap[packInfo.id] = new ExpansionPackRecord(ExpansionPackRecordState.Downloaded);
                    break;
                case ExpansionPackStateType.Installed:
                    m_packRecordMap[packInfo.id] = new ExpansionPackRecord(ExpansionPackRecordState.Installed);
                    break;
                case ExpansionPackStateType.None:
                    m_packRecordMap.Remove(packInfo.id);
                    break;
                default:
                    throw new Exception("should not get here");
            }
        }
        return true;
    }

    public bool GetDownloadingInfo(string packId, out DownloadTaskInfo downloadInfo)
    {
        ExpansionPackInfo packInfo;
        if (!FindPackInfo(packId, out packInfo))
        {
            downloadInfo = new DownloadTaskInfo();
            return false;
        }
        // Tasks are keyed by md5, so a pack id reaches its task only through the pack list.
        return m_downloadManager.FindTask(packInfo.md5, out downloadInfo);
    }

    /// <summary>
    /// Returns true if any pack in the None state has a task that is Downloading, and, when a list
    /// is given, clears it and fills it with the ids of Downloaded packs.
    /// </summary>
    public bool GetDownloadState(List<string> downloaded_list = null)
    {
        if (downloaded_list != null && downloaded_list.Count > 0)
        {
            downloaded_list.Clear();
        }

        bool bDownloading = false;
        // GetPackStateType takes this same lock inside the loop; C# locks are reentrant for the
        // owning thread, so this does not block.
        lock (m_lock)
        {
            for (int i = 0; i < PackInfoList.Count; ++i)
            {
                ExpansionPackInfo packInfo = PackInfoList[i];
                switch (GetPackStateType(packInfo))
                {
                    case ExpansionPackStateType.Downloaded:
                        if (downloaded_list != null)
                            downloaded_list.Add(packInfo.id);
                        break;
                    case ExpansionPackStateType.Installed:
                        break;
                    case ExpansionPackStateType.None:
                        {
                            // Once a downloading task is found, later None packs skip the task
                            // lookup, but the loop continues so downloaded_list is complete.
                            if (bDownloading)
                                break;
                            DownloadTaskInfo downloadInfo;
                            GetDownloadingInfo(packInfo.id, out downloadInfo);
                            if (downloadInfo.status == DownloadTaskStatus.Downloading)
                            {
                                bDownloading = true;
                            }
                        }
                        break;
                }
            }
        }

        return bDownloading;
    }
    /// <summary>
    /// 允许下载时返回true，否则返回false
    /// </summary>
    public bool StartDownload(string packId, bool quiet = false, bool retry = false, bool auto_speedlimit = true)
    {
        // Only a pack with no record can start; Downloaded, Installed and Missing ids are refused.
        if ((GetPackStateType(packId) != ExpansionPackStateType.None))
        {
            return false;
        }

        // A quiet download is refused on a carrier data network; a normal one is not.
        if (quiet && GameEngine.Instance.Network.IsCarrierDataNetwork)
        {
            return false;
        }

        ExpansionPackInfo packInfo;
        if (!FindPackInfo(packId, out packInfo))
        {
            return false;
        }

        if (!m_downloadManager.StartTask(packInfo.md5, quiet, retry, auto_speedlimit))
        {
            return false;
        }
        // Keeps the screen awake while downloads run; OnDownloadTaskEnd clears this flag once no
        // task is Downloading or Waiting.
        GameUpdateManager.instance.stopScreenSleepReason |= StopScreenSleepReason.ExpPack;
        return true;
    }

    /// <summary>
    /// 允许暂停时返回true，否则返回false
    /// </summary>
    public bool StopDownload(string packId)
    {
        ExpansionPackInfo packInfo;
        if (!FindPackInfo(packId, out packInfo))
        {
            return false;
        }
        if (!m_downloadManager.PauseTask(packInfo.md5))
        {
            return false;
        }
        return true;
    }

    public bool StartSilenceDownload(string packId)
    {
        return StartDownload(packId, true, false, true);
    }

    /// <summary>
    /// False for an unknown id or one with no task; otherwise the quiet flag of its task.
    /// </summary>
    public bool IsPackSilenceDownload(string packId)
    {
        DownloadTaskInfo downloadInfo;
        if (!GetDownloadingInfo(packId, out downloadInfo))
        {
            return false;
        }
        return downloadInfo.quiet_mode;
    }

    /// <summary>
    /// Each file name is taken as a pack id. Files whose id is not in the list or is Installed are
    /// deleted; Downloaded and None files stay. Directory.GetFiles throws if the pack directory
    /// does not exist.
    /// </summary>
    public void CleanDownloadedDir()
    {
        string[] filePathList = Directory.GetFiles(GetDownloadedDir());
        for (int i = 0; i < filePathList.Length; ++i)
        {
            string filePath = filePathList[i];
            string packId = Path.GetFileName(filePath);
            ExpansionPackStateType stateType = GetPackStateType(packId);
            if (stateType == ExpansionPackStateType.Missing ||
                    stateType == ExpansionPackStateType.Installed)
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        }
    }

    public string GetInstallingPackid()
    {
        return m_installingPackId;
    }

    public bool HasExpPackDownloadedButNotInstalled()
    {
        for (int i = 0; i < PackInfoList.Count; ++i)
        {
            if (GetPackStateType(PackInfoList[i]) == ExpansionPackStateType.Downloaded)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs at most one install at a time, and only for a pack recorded as Downloaded;
    /// m_installingPackId is set before the coroutine is queued and cleared in OnInstallEnd.
    /// </summary>
    public void StartInstallPackInGame(string packId)
    {
        if (GetInstallingPackid() != null)
        {
            //has been installing
            return;
        }

        if (GetPackStateType(packId) != ExpansionPackStateType.Downloaded)
        {
            //not ready to install
            return;
        }

        ExpansionPackInfo packInfo;
        if (!FindPackInfo(packId, out packInfo))
        {
            //not ready to install
            return;
        }

        m_installingPackId = packId;
        GameEngine.Instance.Itc.AsyncRun(InstallCoroutine(packId).GetEnumerator());
    }

    /// <summary>
    /// Removes every Installed record and saves; ids are gathered first because a dictionary cannot
    /// change while it is enumerated. Pack files are not touched, and false means only that saving
    /// failed.
    /// </summary>
    public bool ClearInstalledExpansionPack()
    {
        List<string> needToRemove = new List<string>();
        lock (m_lock)
        {
            foreach (var kvp in m_packRecordMap)
            {
                if (kvp.Value.state == ExpansionPackRecordState.Installed)
                {
                    needToRemove.Add(kvp.Key);
                }
            }
            foreach (var id in needToRemove)
            {
                m_packRecordMap.Remove(id);
            }
        }
        if (!SaveRecord())
        {
            return false;
        }
        return true;
    }

    public void OnInstallSucceeded(string packId)
    {
        OnInstallEnd(packId, true);
    }

    public void OnInstallFailed(string packId)
    {
        OnInstallEnd(packId, false);
    }

    public List<ExpansionPackInfo> PackInfoList = new List<ExpansionPackInfo>();

    /// <summary>
    /// Rebuilds PackInfoList from the elements all_platform_config, the current platform's name and
    /// expansion_pack. A file that fails to open, a missing platform element or an empty pack
    /// element leaves the list empty.
    /// </summary>
    public void LoadExpansionPackData()
    {
        PackInfoList.Clear();
        AString strFileName = new AString("Configs/ExpansionPackData.xml", true);
        AFileImage stream = new AFileImage();
        if (!stream.Open(strFileName, false))
        {
            Debug.Log(string.Format("Failed to open {0}", strFileName));
            return;
        }

        XmlDocument pDoc = new XmlDocument();
        pDoc.Load(stream.GetStream());
        stream.Close();

        XmlNode pNodeRoot = pDoc["all_platform_config"][PlatformConfig.GetPlatform()];
        if (pNodeRoot == null)
        {
            return;
        }

        XmlNode node = pNodeRoot["expansion_pack"];
        if (node == null || node.ChildNodes.Count == 0)
        {
            return;
        }

        for (int i = 0; i < node.ChildNodes.Count; ++i)
        {
            XmlNode child = node.ChildNodes[i];
            // Only item elements count; other child nodes, such as comments, are skipped.
            if (child.Name != "item")
                continue;

			// The id, name, url and md5 attributes are required; a missing one makes Attributes
			// return null and the .Value access throw.
			string strId = child.Attributes["id"].Value;
            string strName = child.Attributes["name"].Value;

            string attUrlName="url";
            // Picks an alternate url attribute by index: index 0 reads url, index 2 reads url2.
            if (ProgramUpdate.urlIdx > 0)
                attUrlName += ProgramUpdate.urlIdx;
            string strUrl = child.Attributes[attUrlName].Value;
            
            string strMd5 = child.Attributes["md5"].Value;

            // valid_condition is optional and parsed by name, ignoring case; when absent, the
            // condition is the enum's zero value.
            e_ExpPackValidCondition eCondi = child.Attributes["valid_condition"] == null ? 0 :
                    (e_ExpPackValidCondition)Enum.Parse(typeof(e_ExpPackValidCondition),
                            child.Attributes["valid_condition"].Value, true);

            PackInfoList.Add(new ExpansionPackInfo(strId, strName, strUrl, strMd5, eCondi));
        }
    }

    
    private DownloadManager m_downloadManager;
    private Dictionary<string, ExpansionPackRecord> m_packRecordMap =
            new Dictionary<string, ExpansionPackRecord>();
    private object m_lock = new object();

    /// <summary>
    /// Both events start with an empty delegate, so they can be invoked without a null check.
    /// </summary>
    public event OnDownloadEndCallback onDownloadEndCallback = delegate(string id, bool isSuccess, int err) { };
    public event OnInstallEndCallback onInstallEndCallback = delegate(string id, bool isSuccess) { };

    /// <summary>
    /// Id of the pack being installed, or null when no install is running.
    /// </summary>
    string m_installingPackId;

    /// <summary>
    /// Replaces the map with the saved records. A missing file counts as success with no records.
    /// IO and XML errors leave the map empty and return false; other errors, such as a non-numeric
    /// state, propagate.
    /// </summary>
    public bool LoadRecord()
    {
        lock (m_lock)
        {
            m_packRecordMap.Clear();
            if (!File.Exists(GetRecordFilePath()))
            {
                return true;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(GetRecordFilePath());

                XmlNode root = doc["expansion_pack_record"];
                if (root != null)
                {
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        string id = node.Attributes["id"].Value;
                        int state = Convert.ToInt32(node.Attributes["state"].Value);
                        m_packRecordMap[id] = new ExpansionPackRecord((ExpansionPackRecordState)state);
                    }
                }
                return true;
            }
            catch (IOException e)
            {
                m_packRecordMap.Clear();
                Debug.LogException(e);
                return false;
            }
            catch (XmlException e)
            {
                m_packRecordMap.Clear();
                Debug.LogException(e);
                return false;
            }
        }
    }
    /// <summary>
    /// Writes expansion_pack_record with one item per record holding its id and integer state. The
    /// document is built under the lock and written after it is released; only IO errors are
    /// caught, and they give false.
    /// </summary>
    public bool SaveRecord()
    {
        XmlDocument doc = new XmlDocument();
        XmlNode root = doc.CreateElement("expansion_pack_record");
        doc.AppendChild(root);

        lock (m_lock)
        {
            foreach (KeyValuePair<string, ExpansionPackRecord> kvp in m_packRecordMap)
            {
                string packId = kvp.Key;
                ExpansionPackRecord record = kvp.Value;

                XmlNode node = doc.CreateElement("item");
                root.AppendChild(node);

                XmlAttribute attrId = doc.CreateAttribute("id");
                attrId.Value = packId;
                node.Attributes.Append(attrId);

                XmlAttribute attrState = doc.CreateAttribute("state");
                attrState.Value = ((int)record.state).ToString();
                node.Attributes.Append(attrState);
            }
        }

        try
        {
            // XmlDocument.Save does not create missing directories, so the expack directory is
            // made first.
            CreateDirectoryForFile(GetRecordFilePath());
            doc.Save(GetRecordFilePath());
            return true;
        }
        catch (IOException e)
        {
            Debug.LogException(e);
            return false;
        }
    }

    /// <summary>
    /// All paths sit under OuterDataFullPath/expack: pack for finished files, temp for the download
    /// manager, record.xml for states.
    /// </summary>
    string GetDownloadedDir()
    {
        return Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath,
            Path.Combine("expack", "pack"));
    }

    string GetDownloadTempDir()
    {
        return Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath,
            Path.Combine("expack", "temp"));
    }

    string GetRecordFilePath()
    {
        return Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath,
            Path.Combine("expack", "record.xml"));
    }

    /// <summary>
    /// The pack is found by md5. If the task Finished, its file is moved into the pack directory,
    /// replacing any older copy, and the pack is recorded as Downloaded. A failure other than an
    /// md5 mismatch is retried in the same quiet mode, and if the retry starts, the handler returns
    /// without raising an event. Otherwise the handler saves on success, queues the end event,
    /// pauses the task and drops the screen-awake flag when nothing else is downloading or waiting.
    /// </summary>
    void OnDownloadTaskEnd(object sender, DownloadManager.TaskEndArgs args)
    {
        bool bFinished = (args.TaskInfo.status == DownloadTaskStatus.Finished);
        bool bSucceeded = false;

        string id = null;
        lock (m_lock)
        { 
            foreach (ExpansionPackInfo packInfo in PackInfoList)
            {
                if (packInfo.md5 == args.TaskInfo.md5)
                {
                    id = packInfo.id;
                    if (bFinished)
                    {
                        try
                        {
                            Directory.CreateDirectory(GetDownloadedDir());
                            string path = MakePackFilePath(packInfo.id);
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }
                            // If the move throws, the IOException is logged and bSucceeded stays
                            // false, which sends the pack into the retry path below.
                            File.Move(args.TaskInfo.localPath, path);
                            m_packRecordMap[packInfo.id] = new ExpansionPackRecord(ExpansionPackRecordState.Downloaded);
                            bSucceeded = true;
                        }
                        catch (IOException e)
                        {
                            Debug.LogException(e);
                        }
                    }
                    break;
                }
            }
        }
        if (!bSucceeded && id != null)
        {
            // An md5 mismatch is not retried and ends with a failure event.
            if (args.TaskInfo.errorCode != DownloadTaskErrorCode.Md5Dismatch)
            {
                //retry
                bool ok = StartDownload(id, args.TaskInfo.quiet_mode, true);
                if (ok)
                {
                    return;
                }
            }
        }

        if (bSucceeded)
        {
            SaveRecord();
        }

        if (id != null)
        {
            // The event is queued through Itc.AsyncRun instead of being raised inside this
            // handler; the lambda captures the id and error code.
            GameEngine.Instance.Itc.AsyncRun(
                    new Action(() => RaiseDownloadEndEvent(id, bSucceeded, args.TaskInfo.errorCode)));

            ExpansionPackInfo packInfo;
            if (FindPackInfo(id, out packInfo))
            {
                m_downloadManager.PauseTask(packInfo.md5);
            }
        }

        bool otherDownloading = false;
        foreach (ExpansionPackInfo packInfo in PackInfoList)
        {
            DownloadTaskInfo downloadInfo;
            if (GetDownloadingInfo(packInfo.id, out downloadInfo))
            {
                if (downloadInfo.status == DownloadTaskStatus.Downloading ||
                        downloadInfo.status == DownloadTaskStatus.Waiting)
                {
                    otherDownloading = true;
                    break;
                }
            }
        }
        if (!otherDownloading)
        {
            GameUpdateManager.instance.stopScreenSleepReason &= ~StopScreenSleepReason.ExpPack;
        }
    }

    void RaiseDownloadEndEvent(string id, bool bSucceeded,
        DownloadTaskErrorCode errorCode)
    {
        if (DownloadEndEvent != null)
        {
            DownloadEndEvent(this, new DownloadEndEventArgs(id, bSucceeded, errorCode));
        }

        onDownloadEndCallback(id, bSucceeded, (int)errorCode);
    }

    /// <summary>
    /// A mismatched id is logged but still handled as the finished install. On success the pack is
    /// recorded Installed and saved, and only after a successful save is the directory cleaned,
    /// which deletes this pack's file. The callback runs in both cases.
    /// </summary>
    void OnInstallEnd(string packId, bool bSuccess)
    {
        if (m_installingPackId != null && m_installingPackId != packId)
        {
            Debug.LogError("OnInstallSucceeded get wrong packId: " + packId);
        }

        m_installingPackId = null;
        if (bSuccess)
        {
            lock (m_lock)
            {
                m_packRecordMap[packId] = new ExpansionPackRecord(ExpansionPackRecordState.Installed);
            }
            if (SaveRecord())
            {
                CleanDownloadedDir();
            }
        }
        else
        {
            m_installingPackId = null;
        }

        onInstallEndCallback(packId, bSuccess);
    }

    static void CreateDirectoryForFile(string filePath)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(filePath));
    }

    /// <summary>
    /// Starts the patcher for the pack, waits one update, then keeps yielding until the patcher has
    /// been seen idle twice. The count is never reset, so the sequence busy, idle, busy, idle ends
    /// on the fourth check. The patcher's ErrCode then decides the outcome.
    /// </summary>
    IEnumerable InstallCoroutine(string packId)
    {
        var patcher = CPatcher.instance;

        patcher.StartExpansionPackUpdateInGame(packId, null);

        yield return null; // wait one update cycle

        int toFinish = 2; // wait more cycles because graphics callbacks might be multi-threaded
        while (toFinish > 0)
        {
            if (!patcher.IsBusy())
                toFinish -= 1;

            yield return null;
        }

        var errorCode = patcher.ErrCode;
        if (errorCode == CPatcher.e_ErrorCode.OK)
        {
            OnInstallSucceeded(packId);
        }
        else
        {
            // After a failure the pack goes back to None and is saved, its file is deleted, and
            // its task is cleared and paused, so StartDownload accepts it again.
            OnInstallFailed(packId);
            ExpansionPackInfo packInfo;
            if (FindPackInfo(packId, out packInfo))
            {
                SetPackStateType(packId, ExpansionPackStateType.None);
                SaveRecord();   // if success, OnInstallSucceeded has done this
                string path = MakePackFilePath(packId);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                m_downloadManager.ClearTask(packInfo.md5);
                m_downloadManager.PauseTask(packInfo.md5);
            }
        }
    }
}

/// <summary>
/// Read-only description of one pack from the config list; md5 also keys its download task.
/// </summary>
public struct ExpansionPackInfo
{
    public readonly string id;
    public readonly string name;
    public readonly string url;
    public readonly string md5;
    public readonly e_ExpPackValidCondition ValidCondition;

    public ExpansionPackInfo(string id, string name, string url, string md5, e_ExpPackValidCondition eValidCondition)
    {
        this.id = id;
        this.name = name;
        this.url = url;
        this.md5 = md5;
        this.ValidCondition = eValidCondition;
    }

    /// <summary>
    /// True only for the Always condition; every other value gives false.
    /// </summary>
    public bool IsValid()
    {
        switch (ValidCondition)
        {
            case e_ExpPackValidCondition.Always:
                return true;
            default:
                return false;
        }
    }
}

/// <summary>
/// Saved state of one pack, stored in the record map and in record.xml as an integer.
/// </summary>
struct ExpansionPackRecord
{
    public readonly ExpansionPackRecordState state;

    public ExpansionPackRecord(ExpansionPackRecordState state)
    {
        this.state = state;
    }
}

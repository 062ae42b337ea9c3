using System.IO;
using UnityEngine;

/// <summary>
/// The data folders: the writable outer data (patches, downloaded packs, server list) under the
/// persistent data path, and the read-only inner data shipped under StreamingAssets.
/// </summary>
public class CDataManager
{
    public const string InnerDataDirName = "data";

    public bool UnpackedDataOk { get; set; }

    public string OuterDataParentFullPath { get; set; }

    public string OuterDataFullPath { get; private set; }

    public string InnerDataFullPath { get; private set; }

    public string InnerDataPath { get { return InnerDataDirName; } }

    public string ServerListPath { get; private set; }

    public void InitPaths()
    {
        // The option (GameEntry) is kept as given, so each call without it follows persistentDataPath.
        string parent = string.IsNullOrEmpty(OuterDataParentFullPath) ? Application.persistentDataPath : OuterDataParentFullPath;
        OuterDataFullPath = Path.Combine(parent, "outerdata").Replace('\\', '/');
        InnerDataFullPath = Path.Combine(Application.streamingAssetsPath, InnerDataPath).Replace('\\', '/');
        ServerListPath = Path.Combine(OuterDataFullPath, "serverlist").Replace('\\', '/');
        Directory.CreateDirectory(OuterDataFullPath);
        Debug.Log("DataMgr outer: " + OuterDataFullPath + " inner: " + InnerDataFullPath);
    }
}

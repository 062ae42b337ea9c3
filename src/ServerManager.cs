/*
 * Works out the newest server-list version from a bundled config and a locally cached file, and
 * refreshes that cache from a remote URL. LoadServerList reads the "version" field of both and
 * keeps the larger in a new ServerList. UpdateServerList starts a coroutine that downloads the
 * list and saves it only when its version is higher than the stored one. It then reloads the
 * versions and calls a Lua reload function. Init must run first, because the coroutine's version
 * check reads serverList.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using LuaInterface;

public class ServerManager
{
    public ServerList serverList;
    /// <summary>
    /// Looked up from Lua on the first successful update and reused for later ones.
    /// </summary>
    LuaFunction func;
    public ServerManager()
    {

    }
    public void UpdateServerList()
    {
        GameEntry.Instance.StartCoroutine(UpdateServerListCoroutine());
    }
    public void LoadServerList()
    {
        // A cache file that is missing or fails to open keeps int.MinValue, so the bundled version
        // wins the comparison below.
        int localVersion = int.MinValue;
        int filesVersion = int.MinValue;
        var strTypesPath = "Configs/serverlist.txt";
        var srtTypesText = UIUtil.ReadFileAllText(strTypesPath);
        var reg = JsonMapper.ToObject(srtTypesText);
        // If the bundled version does not parse, the method returns early and serverList keeps
        // whatever value it had before, possibly null.
        if (!int.TryParse(reg["version"].ToString(), out localVersion))
        {
            Debug.LogError(string.Format("Failed to load serverlist text 1,json version parse error"));
            return;
        }
        var strName = GetFileName();
        // This is the same cache path that the update coroutine writes to.
        var strPath = Path.Combine(GameEngine.Instance.DataMgr.ServerListPath, strName + ".txt");
        if (File.Exists(strPath))
        {
            try
            {
                StreamReader sr = new StreamReader(strPath);
                JsonData jfile = JsonMapper.ToObject(sr.ReadToEnd());
                sr.Close();
                if (!int.TryParse(jfile["version"].ToString(), out filesVersion))
                {
                    Debug.LogError(string.Format("Failed to load serverlist text 2,json version parse error"));
                }
            }
            catch (Exception ex)
            {
                Debug.Log(string.Format("Failed to open {0}, exception: {1}", strPath, ex));
            }
        }
        serverList = new ServerList();
        // Keeps the larger version; for example, bundled 5 and cached 7 give 7.
        serverList.Version = localVersion >= filesVersion ? localVersion : filesVersion;
    }
    public bool Init()
    {
        this.LoadServerList();
        return true;
    }
    void LoadServerListDoc()
    {
    }
    IEnumerator UpdateServerListCoroutine()
    {
        var strName = GetFileName();
        if (string.IsNullOrEmpty(strName))
            yield break;
        var strPath = Path.Combine(GameEngine.Instance.DataMgr.ServerListPath, strName + ".txt");
        XmlNode xmlNode = PlatformConfig.GetConfig("program_get_version");
        if (xmlNode == null)
            yield break;
        string strAttr = "url";
        // A positive urlIdx selects a numbered attribute, so 2 reads "url2"; otherwise plain "url"
        // is used.
        if (ProgramUpdate.urlIdx > 0)
        {
            strAttr += ProgramUpdate.urlIdx;
        }
        // For example, ".../version.xml" with the name "serverlist-ios" becomes
        // ".../serverlist-ios.txt".
        var strUrl = xmlNode.Attributes[strAttr].Value.Replace("version", strName);
        strUrl = strUrl.Replace(".xml", ".txt");
        var result = new CReturnTuple<bool, string>();
        foreach (var ret in DownloadServerList(strUrl, result))
            yield return ret;
        if (result.value_0 == false)
            yield break;
        // Stays -1 if the JSON throws; a failed TryParse sets it to 0 instead.
        int iVersion = -1;
        try
        {
            JsonData jsonData = JsonMapper.ToObject(result.value_1);
            if (!int.TryParse(jsonData["version"].ToString(), out iVersion))
            {
                Debug.LogError(string.Format("Failed to load serverlist text,json version parse error"));
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(string.Format("Failed to load serverlist text, reason: {0}", e));
        }

        // Only a strictly newer download is saved; an equal version is skipped.
        if (iVersion <= serverList.Version)
            yield break;

        if (!Directory.Exists(GameEngine.Instance.DataMgr.ServerListPath))
            Directory.CreateDirectory(GameEngine.Instance.DataMgr.ServerListPath);

        try
        {
            // FileMode.Create truncates any existing cached file before writing.
            FileStream fs = new FileStream(strPath, FileMode.Create, FileAccess.Write, FileShare.None);
            BinaryWriter writer = new BinaryWriter(fs);
            writer.Write(Encoding.UTF8.GetBytes(result.value_1));
            writer.Close();
            fs.Close();
        }
        catch (System.Exception e)
        {
            Debug.LogFormat("Failed to open serverlist text, reason: {0}", e);
        }

        // Reloading makes serverList.Version pick up the newly written file through the max
        // comparison.
        LoadServerList();
        if (func == null)
        {
            func = LuaClient.Instance.Lua.GetFunction("NetworkCmdEventMgr.ReloadServerList", true);
            func.Call();
        }
        else
        {
            func.Call();
        }
    }
    IEnumerable DownloadServerList(string strUrl, CReturnTuple<bool, string> result)
    {
        // Set to false first so that any early exit reports failure to the caller.
        result.value_0 = false;
        XmlNode xmlNode = PlatformConfig.GetConfig("program_get_version");
        if (xmlNode == null)
            yield break;
        string strMethod = xmlNode.Attributes["method"].Value;
        if (strMethod == "get_by_url")
        {
            foreach (var ret in NetwokManager.AsyncDownloadUTF8FileByUrl(strUrl, 10000, result))
                yield return ret;
        }
        else
        {
            // This exception propagates out through the foreach in the calling coroutine.
            throw new Exception((string.Format("Unsupported program_get_version method: {0}", strMethod)));
        }
    }
    string GetFileName()
    {
        string strName = "serverlist";
        XmlNode node;
        PlatformConfig.GetAllConfig(out node);
        // Appends the platform config node's value as a suffix; for example, "ios" gives
        // "serverlist-ios".
        if (node != null && node.Value.Length > 0)
        {
            strName = strName + "-" + node.Value;
        }
        return strName;
    }
}
public class ServerList
{
    public int Version;
}

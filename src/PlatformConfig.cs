/*
 * Resolves the current platform name and its section of all_platform_config.xml, caching both in
 * static fields. GetConfig builds on GetAllConfig, which builds on GetPlatform. UpdatePlatform
 * clears both caches once ResourceID is set, so the next lookup uses the new platform key.
 */
using System.Xml;
using System.IO;
using XmlUtility;
using UnityEngine;
public static class PlatformConfig
{
  public static string ProgramVersionName;
  public static string ProgramNotice;
  public static XmlNode ResourceID;

  static XmlNode m_programID;
  static XmlNode m_allConfig;
  static string m_platformString;
  /// <summary>
  /// Prefers patcher/config/platform.xml under the outer data path over the streaming-asset copy. A
  /// non-empty ResourceID is appended, e.g. "pc" with resource id "2" becomes "pc-2".
  /// </summary>
  public static string GetPlatform()
  {
    if(m_platformString == null)
    {
      XmlDocument allPlatformDoc = new XmlDocument();
      var curConfig = Path.Combine(GameEngine.Instance.DataMgr.OuterDataFullPath, "patcher/config/platform.xml");
      string allPlatformInfo = File.Exists(curConfig) ? File.ReadAllText(curConfig) : StreamingAssetHelper.ReadFileText(Path.Combine("config", "platform.xml"));
      allPlatformDoc.LoadXml(allPlatformInfo);

      XmlNode platfromNode = allPlatformDoc["platform"];
      m_platformString = platfromNode.Attributes["value"].Value;
      if (m_platformString == "default")
      {
        m_platformString = "pc";
        #pragma warning disable 0162
        m_platformString = "android";
        #pragma warning restore 0162
      }
      if(ResourceID != null && ResourceID.Value.Length > 0)
      {
        m_platformString += "-" + ResourceID.Value;
      }
    }
    return m_platformString;
  }

  public static void UpdatePlatform()
  {
    // Without a resource id, the cached platform and config are kept.
    if(ResourceID == null)
    {
      return;
    }

    m_allConfig = null;
    m_platformString = null;
  }

  /// <summary>
  /// Selects the root's child element named by GetPlatform. If no such element exists, the cache
  /// stays null and the file is read again on the next call. program_id is the root's attribute, or
  /// null.
  /// </summary>
  public static XmlNode GetAllConfig(out XmlNode programeID)
  {
    if(m_allConfig == null)
    {
      XmlDocument configDocument = new XmlDocument();
      configDocument.LoadXml(StreamingAssetHelper.ReadFileText(Path.Combine("config", "all_platform_config.xml")));

      XmlNode allConfig = configDocument["all_platform_config"];
      m_programID = allConfig.Attributes["program_id"];
      m_allConfig = allConfig[GetPlatform()];
    }
    programeID = m_programID;
    return m_allConfig;
  }

  public static XmlNode GetConfig(string configName)
  {
    XmlNode programeID;
    XmlNode allConfig = GetAllConfig(out programeID);

    return allConfig[configName];
  }
}

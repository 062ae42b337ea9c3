/*
 * Translates display strings through a table loaded from XML, and appends a random query parameter
 * to URLs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

namespace PatcherSpace
{
    //自定义文本
    public class StringTable
    {
        //字符串映射表
        private Dictionary<string, string> m_stringMap;
        //获取转换后的字符串
        public string this[string origin]
        {
            // Returns the loaded translation for the key, or the key itself when there is none, so
            // lookups before LoadText or after a failed load still give readable text.
            get
            {
                string d;
                if (m_stringMap != null && m_stringMap.TryGetValue(origin, out d))
                    return d;
                return origin;
            }
        }
        //初始化映射表
        public bool LoadText(string content) {
            // The map is replaced before parsing, so a malformed or rootless document leaves it
            // empty rather than keeping older entries.
            m_stringMap = new Dictionary<string, string>();
            var xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.LoadXml(content);
                XmlNode node = xmlDocument["stringtable"];
                if (node == null)
                {
                    return false;
                }
                //循环读取字符串映射表并保存
                foreach (XmlNode n in node)
                {
                    if (n.Attributes == null)
                        continue;
                    var attrOrigin = n.Attributes["origin"];
                    var attrTranslation = n.Attributes["translation"];
                    // Entries missing either attribute are skipped, and a repeated origin keeps
                    // its last translation.
                    if (attrOrigin != null && attrTranslation != null)
                        m_stringMap[attrOrigin.Value] = attrTranslation.Value;
                }
            }
            catch (XmlException)
            {
                return false;
            }
            return true;
        }

    }

    public class Utility
    {
        public static string AddRandomParamToUrl(string url)
        {
            // e.g. "path/v.xml" becomes "path/v.xml?r=123", while "path/v.xml?a=1" becomes
            // "path/v.xml?a=1&r=123".
            char str = url.IndexOf('?') >= 0 ? '&' : '?';
            return string.Format("{0}{1}r={2}", url, str, (new System.Random()).Next().ToString());
        }
    }
}

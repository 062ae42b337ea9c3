// Stand-in for NGUI's Localization: the key=value text of the current language (README.md, "Localization").
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    public delegate byte[] LoadFunction(string path);
    public delegate void OnLocalizeNotification();

    // when set, it supplies a language's file instead of Resources
    public static LoadFunction loadFunction;
    public static OnLocalizeNotification onLocalize;
    private static readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();
    private static string mLanguage;

    /// <summary>The current language ("English" at first); setting it loads that language's file.</summary>
    public static string language
    {
        get
        {
            if (mLanguage == null) language = "English";
            return mLanguage;
        }
        set
        {
            if (value == mLanguage) return;
            mLanguage = value;
            Load(value);
            if (onLocalize != null) onLocalize();
        }
    }

    /// <summary>The text for key in the current language, or the key itself when it has none.</summary>
    public static string Get(string key)
    {
        string val;
        if (mLanguage == null) language = "English";
        return key != null && mDictionary.TryGetValue(key, out val) ? val : key;
    }

    private static void Load(string lang)
    {
        mDictionary.Clear();
        byte[] bytes = loadFunction != null ? loadFunction(lang) : null;
        if (bytes == null)
        {
            TextAsset asset = Resources.Load<TextAsset>("Localization/" + lang);
            if (asset != null) bytes = asset.bytes;
        }
        if (bytes == null) return;
        foreach (string raw in Encoding.UTF8.GetString(bytes).Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            int eq = line.IndexOf('=');
            if (eq <= 0 || line.StartsWith("#")) continue;
            mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
        }
    }
}

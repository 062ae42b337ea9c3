using System.IO;

/// <summary>Helpers of the UI code.</summary>
public static class UIUtil
{
    /// <summary>
    /// The text of a data file (e.g. "Configs/serverlist.txt") from the opened packs, else loose
    /// from the data folders; null when none holds it.
    /// </summary>
    public static string ReadFileAllText(string strPath)
    {
        AFileImage file = new AFileImage();
        if (!file.Open(new AString(strPath, true), false))
            return null;
        using (StreamReader reader = new StreamReader(file.GetStream()))
        {
            string text = reader.ReadToEnd();
            file.Close();
            return text;
        }
    }
}

using System.IO;
using UnityEngine;

/// <summary>Reads the files that the player ships under StreamingAssets.</summary>
public static class StreamingAssetHelper
{
    public static string ReadFileText(string relativePath)
    {
        return File.ReadAllText(Path.Combine(Application.streamingAssetsPath, relativePath));
    }

    /// <summary>
    /// Copies a StreamingAssets folder with its subfolders to a full path, on the calling (patcher)
    /// thread; false when the folder is missing or a file cannot be written.
    /// </summary>
    public static bool CopyAssetDirectoryInThread(string srcRelativePath, string dstFullPath, string statusText)
    {
        string src = Path.Combine(Application.streamingAssetsPath, srcRelativePath);
        if (!Directory.Exists(src))
        {
            Debug.LogError("no asset directory: " + src);
            return false;
        }
        Debug.Log(statusText);
        // Here StreamingAssets is a plain folder: when the base data is read where it ships, nothing is copied.
        if (Path.GetFullPath(src).TrimEnd('/') == Path.GetFullPath(dstFullPath).TrimEnd('/'))
            return true;
        try
        {
            foreach (string file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            {
                string dst = Path.Combine(dstFullPath, Path.GetRelativePath(src, file));
                Directory.CreateDirectory(Path.GetDirectoryName(dst));
                File.Copy(file, dst, true);
            }
        }
        catch (IOException e)
        {
            Debug.LogException(e);
            return false;
        }
        return true;
    }
}

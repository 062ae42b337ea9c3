/*
 * Static helpers for work on files and directories. They cover a shallow walk and a selective
 * clear of a folder's direct children, path normalization, file hashing with the file size, and
 * whole-file writes and reads done by caller-supplied callbacks on binary writers and readers.
 * ClearDirExceptForSubFileOrDir and CalcFileMd5 are thin wrappers over ClearDir and
 * CalcFileMd5AndSize. Most failures are logged through CLog instead of thrown, so callers see them
 * only as empty or null results or as side effects that did not happen.
 */
using System;
using System.IO;

public static class CFileSystem
{
    /// <summary>
    /// Reports each immediate subdirectory with true, then each immediate file with false, and does
    /// not descend into subdirectories. Bad input or a null callback returns silently. Any
    /// exception, including one thrown by the callback, ends the walk early and is logged.
    /// </summary>
    public static void TranverseDir(string strDirFullPath, Action<string, bool> callback)
    {
        if (string.IsNullOrEmpty(strDirFullPath) || !Directory.Exists(strDirFullPath) || callback == null)
        {
            return;
        }
        try
        {
            string[] directories = Directory.GetDirectories(strDirFullPath);
            for (int i = 0; i < directories.Length; i++)
            {
                callback.Invoke(directories[i], true);
            }
            string[] files = Directory.GetFiles(strDirFullPath);
            for (int j = 0; j < files.Length; j++)
            {
                callback.Invoke(files[j], false);
            }
        }
        catch (Exception exception)
        {
            CLog.Log(e_LogLevel.Exception, null, exception);
            CLog.LogFormat(e_LogLevel.Exception, null, "Failed to tranverse dir: {0}", new object[] { strDirFullPath });
        }
    }

    /// <summary>
    /// Deletes the direct children of the folder but keeps the folder itself. The optional
    /// predicate receives the path and whether it is a directory, and returns true to delete; with
    /// no predicate, everything is deleted. A chosen subdirectory is removed together with all its
    /// contents. Each failed deletion is logged and the loop continues, but errors from listing the
    /// folder reach the caller.
    /// </summary>
    public static void ClearDir(string strDirFullPath, Func<string, bool, bool> delJudgeCallback = null)
    {
        if (string.IsNullOrEmpty(strDirFullPath) || !Directory.Exists(strDirFullPath))
        {
            return;
        }
        string[] directories = Directory.GetDirectories(strDirFullPath);
        for (int i = 0; i < directories.Length; i++)
        {
            if (delJudgeCallback == null || delJudgeCallback(directories[i], true))
            {
                try
                {
                    Directory.Delete(directories[i], true);
                }
                catch (Exception exception)
                {
                    CLog.Log(e_LogLevel.Exception, null, exception);
                    CLog.LogFormat(e_LogLevel.Exception, null, "Failed to delete dir: {0}", new object[] { directories[i] });
                }
            }
        }
        string[] files = Directory.GetFiles(strDirFullPath);
        for (int j = 0; j < files.Length; j++)
        {
            if (delJudgeCallback == null || delJudgeCallback(files[j], false))
            {
                try
                {
                    File.Delete(files[j]);
                }
                catch (Exception exception2)
                {
                    CLog.Log(e_LogLevel.Exception, null, exception2);
                    CLog.LogFormat(e_LogLevel.Exception, null, "Failed to delete file: {0}", new object[] { files[j] });
                }
            }
        }
    }

    public static void ClearDirExceptForSubFileOrDir(string strDirFullPath, string strSubName, bool bSubDir)
    {
        ClearDir(strDirFullPath, delegate(string strFullPath, bool bDir)
        {
            // Deletes every entry except one whose kind matches bSubDir and whose last path
            // segment equals strSubName exactly, with case counting. Example: strSubName cache
            // with bSubDir true keeps the folder cache but still deletes a file named cache.
            return !(bDir == bSubDir && Path.GetFileName(strFullPath) == strSubName);
        });
    }

    public static string FixPath(string strPath)
    {
        // Lowercases the path and turns backslashes into forward slashes, so Data\UI\Icon.png
        // becomes data/ui/icon.png. Null and empty strings come back unchanged.
        return string.IsNullOrEmpty(strPath) ? strPath : strPath.ToLower().Replace('\\', '/');
    }

    /// <summary>
    /// Returns the hash as lowercase hex with BitConverter's dashes removed, and puts the byte
    /// length in nSize. A missing file or an IOException gives an empty string and a size of 0.
    /// Exception types other than IOException are not caught here.
    /// </summary>
    public static string CalcFileMd5AndSize(string strFullPath, out long nSize)
    {
        string result;
        nSize = 0L;
        if (string.IsNullOrEmpty(strFullPath) || !File.Exists(strFullPath))
        {
            result = string.Empty;
        }
        else
        {
            try
            {
                using (FileStream stream = File.OpenRead(strFullPath))
                {
                    byte[] hash = CMath.Md5.ComputeHash(stream);
                    string str2 = BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
                    nSize = stream.Length;
                    result = str2;
                }
            }
            catch (IOException exception)
            {
                CLog.Log(e_LogLevel.Exception, null, exception);
                result = string.Empty;
            }
        }
        return result;
    }

    public static string CalcFileMd5(string strFullPath)
    {
        long num;
        return CalcFileMd5AndSize(strFullPath, out num);
    }

    public static void SerializeFile(string strPath, SerializeCallback callback)
    {
        if (strPath != null && callback != null)
        {
            // FileMode.Create truncates an existing file, and FileShare.None blocks other openers
            // until the stream closes. Exceptions from opening the file are not caught. Exceptions
            // from the callback are logged, and the writer and stream are still closed, so
            // anything already written stays in the file.
            FileStream stream = new FileStream(strPath, FileMode.Create, FileAccess.Write, FileShare.None);
            BinaryWriter writer = new BinaryWriter(stream);
            if (callback != null)
            {
                try
                {
                    callback(writer);
                }
                catch (Exception exception)
                {
                    CLog.Log(e_LogLevel.Exception, null, exception);
                    CLog.LogFormat(e_LogLevel.Exception, null, "Failed to serialize file: {0}", new object[] { strPath });
                }
            }
            writer.Close();
            stream.Close();
        }
    }

    public static void DeserializeFile(string strPath, DeserializeCallback callback)
    {
        if (strPath != null && callback != null)
        {
            // The file is opened through AFileImage, not FileStream. A failed open is only logged
            // as a warning, and the callback does not run in that case.
            AFileImage image = new AFileImage();
            if (!image.Open(new AString(strPath, true), true))
            {
                CLog.LogFormat(e_LogLevel.Warning, null, "Failed to open {0}", new object[] { strPath });
            }
            else
            {
                BinaryReader reader = new BinaryReader(image.GetStream());
                if (callback != null)
                {
                    try
                    {
                        callback(reader);
                    }
                    catch (Exception exception)
                    {
                        CLog.Log(e_LogLevel.Exception, null, exception);
                        CLog.LogFormat(e_LogLevel.Exception, null, "Failed to deserialize file: {0}", new object[] { strPath });
                    }
                }
                reader.Close();
                image.Close();
            }
        }
    }

    public static byte[] ReadFile(string strPath, SDataIndex dataIdx)
    {
        byte[] buffer;
        if (strPath == null)
        {
            buffer = null;
        }
        else
        {
            AFileImage image = new AFileImage();
            if (!image.Open(new AString(strPath, true), true))
            {
                CLog.LogFormat(e_LogLevel.Warning, null, "Failed to open {0}", new object[] { strPath });
                buffer = null;
            }
            else
            {
                // Reads exactly dataIdx.Len bytes starting at dataIdx.Pos. A failed seek, a failed
                // read or a short count, for example 80 of 100 bytes, gives null instead of a
                // partial buffer. The image is closed both on success and on a read failure.
                buffer = new byte[dataIdx.Len];
                int num;
                if (!image.Seek(dataIdx.Pos, SeekOrigin.Begin) || !image.Read(buffer, 0, dataIdx.Len, out num) || num != dataIdx.Len)
                {
                    CLog.LogFormat(e_LogLevel.Warning, null, "Failed to read file: {0}", new object[] { strPath });
                    buffer = null;
                }
                image.Close();
            }
        }
        return buffer;
    }
}

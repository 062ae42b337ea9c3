using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// The engine's file-package system (README: "Packs"). Packs open under the base folder (outer
/// data) and the backup folder (inner data). A file is looked up in the packs opened with
/// OpenFilePackage, then in those opened with OpenBackupFilePackage, then loose under the base
/// folder and the backup folder. Its first path component names the pack's folder (the
/// indicator, matched ignoring case) and the rest is the entry in that pack.
/// </summary>
public static class AFileWrapper
{
    class Pack
    {
        public string file;
        public string folder;
        public bool inBackup;
        // entry path -> { data offset, size }
        public Dictionary<string, long[]> entries = new Dictionary<string, long[]>(StringComparer.OrdinalIgnoreCase);
    }

    // The packs here are neither encrypted nor LZMA-compressed: these settings are only kept.
    static int s_algorithmID;
    static bool s_unity3dLZMA;
    static bool s_keepFullPath;

    static string s_baseDir = string.Empty;
    static string s_backupBaseDir = string.Empty;
    static readonly List<Pack> s_packs = new List<Pack>();
    static readonly List<Pack> s_backupPacks = new List<Pack>();

    public static void exp_af_SetAlgorithmID(int id) { s_algorithmID = id; }

    public static void exp_af_SetUnity3dLZMA(bool lzma) { s_unity3dLZMA = lzma; }

    public static void exp_af_SetKeepFullPath(bool keep) { s_keepFullPath = keep; }

    public static void exp_af_SetBaseDir(string dir) { s_baseDir = dir ?? string.Empty; }

    public static void exp_af_SetBackupBaseDir(string dir) { s_backupBaseDir = dir ?? string.Empty; }

    /// <summary>
    /// Opens szPckFile under the base folder; a pack that is not there (not patched) is taken from
    /// the backup folder.
    /// </summary>
    public static bool exp_af_OpenFilePackage(byte[] szPckFile, int iPckLen, byte[] szFolder, int iFolderLen)
    {
        string name = Encoding.UTF8.GetString(szPckFile, 0, iPckLen);
        string folder = Encoding.UTF8.GetString(szFolder, 0, iFolderLen);
        Pack pack = OpenPack(s_baseDir, name, folder, false) ?? OpenPack(s_backupBaseDir, name, folder, true);
        if (pack != null)
        {
            s_packs.Add(pack);
            UnityEngine.Debug.Log("pack opened: " + pack.file);
        }
        return pack != null;
    }

    public static bool exp_af_OpenBackupFilePackage(byte[] szPckFile, int iPckLen, byte[] szFolder, int iFolderLen)
    {
        Pack pack = OpenPack(s_backupBaseDir, Encoding.UTF8.GetString(szPckFile, 0, iPckLen), Encoding.UTF8.GetString(szFolder, 0, iFolderLen), true);
        if (pack != null)
            s_backupPacks.Add(pack);
        return pack != null;
    }

    public static void exp_af_CloseAllFilePackages()
    {
        UnityEngine.Debug.Log("packs closed");
        s_packs.Clear();
        s_backupPacks.Clear();
    }

    public static bool exp_af_IsFileExist(string path)
    {
        Pack pack;
        return Find(path, out pack) != null || LooseFile(path) != null;
    }

    /// <summary>
    /// Byte offset of the file's data in its pack (written to szPckFile when given), or -1 when no
    /// opened pack holds it; isInner is 1 when that pack lies under the backup folder.
    /// </summary>
    public static int exp_af_GetFileOffset(string path, byte[] szPckFile, int iLen, out int isInner)
    {
        Pack pack;
        long[] entry = Find(path, out pack);
        isInner = pack != null && pack.inBackup ? 1 : 0;
        if (entry == null)
            return -1;
        if (szPckFile != null)
        {
            byte[] file = Encoding.UTF8.GetBytes(pack.file);
            Array.Copy(file, szPckFile, Math.Min(file.Length, Math.Min(iLen, szPckFile.Length)));
        }
        return (int)entry[0];
    }

    /// <summary>The file's bytes from the packs, or loose from the data folders; null if absent.</summary>
    internal static byte[] ReadFile(string path)
    {
        Pack pack;
        long[] entry = Find(path, out pack);
        if (entry != null)
        {
            using (FileStream stream = File.OpenRead(pack.file))
            {
                byte[] buffer = new byte[entry[1]];
                stream.Position = entry[0];
                stream.ReadExactly(buffer, 0, buffer.Length);
                return buffer;
            }
        }
        string loose = LooseFile(path);
        return loose != null ? File.ReadAllBytes(loose) : null;
    }

    static string Normalize(string path)
    {
        return path.Replace('\\', '/').TrimStart('/');
    }

    static long[] Find(string path, out Pack pack)
    {
        path = Normalize(path);
        int slash = path.IndexOf('/');
        if (slash > 0)
        {
            string folder = path.Substring(0, slash);
            string rest = path.Substring(slash + 1);
            foreach (List<Pack> packs in new[] { s_packs, s_backupPacks })
            {
                foreach (Pack p in packs)
                {
                    long[] entry;
                    if (string.Equals(p.folder, folder, StringComparison.OrdinalIgnoreCase) && p.entries.TryGetValue(rest, out entry))
                    {
                        pack = p;
                        return entry;
                    }
                }
            }
        }
        pack = null;
        return null;
    }

    static string LooseFile(string path)
    {
        foreach (string dir in new[] { s_baseDir, s_backupBaseDir })
        {
            string file = dir.Length > 0 ? dir : null;
            foreach (string name in Normalize(path).Split('/'))
                file = file != null ? Entry(file, name) : null;
            if (file != null && File.Exists(file))
                return file;
        }
        return null;
    }

    /// <summary>The folder's file or folder of that name, its case ignored as in the packs; null if none.</summary>
    static string Entry(string folder, string name)
    {
        string exact = Path.Combine(folder, name);
        if (File.Exists(exact) || Directory.Exists(exact))
            return exact;
        if (!Directory.Exists(folder))
            return null;
        foreach (string entry in Directory.EnumerateFileSystemEntries(folder))
        {
            if (string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase))
                return entry;
        }
        return null;
    }

    /// <summary>
    /// Reads the zip archive's central directory; every file entry must be stored (method 0) so
    /// that its bytes lie as they are at an offset of the pack.
    /// </summary>
    static Pack OpenPack(string dir, string name, string folder, bool inBackup)
    {
        string file = Path.Combine(dir, name);
        if (dir.Length == 0 || !File.Exists(file))
            return null;

        Pack pack = new Pack { file = file, folder = folder, inBackup = inBackup };
        using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
        {
            // The end record (0x06054b50) is the last 22 bytes, before a comment of up to 64 KiB.
            long first = Math.Max(0, r.BaseStream.Length - 22 - 0xFFFF);
            long end = r.BaseStream.Length - 22;
            for (; end >= first; end--)
            {
                r.BaseStream.Position = end;
                if (r.ReadUInt32() == 0x06054b50)
                    break;
            }
            if (end < first)
                return null;

            r.BaseStream.Position = end + 10;
            int count = r.ReadUInt16();
            r.ReadUInt32();
            long pos = r.ReadUInt32();
            for (int i = 0; i < count; i++)
            {
                r.BaseStream.Position = pos;
                if (r.ReadUInt32() != 0x02014b50)
                    return null;
                r.BaseStream.Position = pos + 10;
                int method = r.ReadUInt16();
                r.BaseStream.Position = pos + 24;
                long size = r.ReadUInt32();
                int nameLen = r.ReadUInt16();
                int extraLen = r.ReadUInt16();
                int commentLen = r.ReadUInt16();
                r.BaseStream.Position = pos + 42;
                long header = r.ReadUInt32();
                string entry = Encoding.UTF8.GetString(r.ReadBytes(nameLen));
                pos += 46 + nameLen + extraLen + commentLen;
                if (entry.EndsWith("/"))
                    continue;
                if (method != 0)
                    return null;

                // The local header is 30 bytes, then its own name and extra field, then the data.
                r.BaseStream.Position = header + 26;
                pack.entries[entry] = new long[] { header + 30 + r.ReadUInt16() + r.ReadUInt16(), size };
            }
        }
        return pack;
    }
}

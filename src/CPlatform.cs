using System.IO;

/// <summary>Platform queries of the patcher.</summary>
public static class CPlatform
{
    /// <summary>Whether the drive that holds the path has at least the given free bytes.</summary>
    public static bool checkDiskFreeSpace(string strFullPath, ulong nSize)
    {
        string root = Path.GetPathRoot(Path.GetFullPath(strFullPath));
        return (ulong)new DriveInfo(root).AvailableFreeSpace >= nSize;
    }
}

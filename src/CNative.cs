using UnityEngine;

/// <summary>Native and Android memory queries.</summary>
public static class CNative
{
    /// <summary>Available memory in bytes; 0 when the platform does not tell.</summary>
    public static long GetAvailMemory()
    {
        if (Application.platform != RuntimePlatform.Android)
            return 0L;
        return System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
    }

    public static void LogAndroidMemoryDebugInfo(bool bLog, bool bPrint)
    {
        if (bLog && bPrint)
        {
            Debug.Log(string.Format("Memory: managed heap {0} B", System.GC.GetTotalMemory(false)));
        }
    }
}

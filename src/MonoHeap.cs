/*
 * Logs managed heap size under a tag, optionally after a full collection, with the signed change
 * from a nonzero baseline.
 */
using UnityEngine;

/// <summary>Debug log of the managed heap.</summary>
public static class MonoHeap
{
    public static void PrintMonoHeapInfo(string tag, bool collect, long baseline)
    {
        if (collect)
            System.GC.Collect();
        long size = System.GC.GetTotalMemory(false);
        Debug.Log(string.Format("MonoHeap[{0}]: {1} B ({2:+#;-#;0} B)", tag, size, baseline == 0L ? 0L : size - baseline));
    }
}

/*
 * Small wrappers that pass device information from CNative and Unity's SystemInfo to callers as
 * plain ints and bools.
 */
using System;
using UnityEngine;


public static class SystemInfoUtil
{
    public static int GetAvailMemory()
    {
        // Divided by 1024 twice, e.g. 2147483648 becomes 2048, then truncated to int.
        Int64 ret = CNative.GetAvailMemory() / 1024 / 1024;
        return (int)ret;
    }

    public static int GetGraphicsAPI()
    {
        return (int)SystemInfo.graphicsDeviceType;
    }

    public static bool SupprotTextureFormat(int texFormat)
    {
        return SystemInfo.SupportsTextureFormat((TextureFormat)texFormat);
    }
}

/*
 * Device queries: a native import for IPv6 support, Android screen brightness through the current
 * Unity activity, and fixed values for the battery, disk and process queries.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class NativePlatformMethod
{
    private const string IMPORT_NAME = "AngelicaMobile";

    /// <summary>
    /// The string is marshaled as an ANSI char pointer.
    /// </summary>
    [DllImport(IMPORT_NAME)]
    public static extern bool IsSupportsIPv6([MarshalAs(UnmanagedType.LPStr)]string str);

    /// <summary>
    /// Gets the screen brightness.
    /// </summary>
    /// <returns>The screen brightness.</returns>
    public static float GetScreenBrightness()
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // CallStatic on the activity object calls a static Java method of its class. A negative
        // result becomes 1.
        float retval = jo.CallStatic<float>("GetScreenBrightness");

        if(retval < 0)
        {
            retval = 1f;
        }

        return retval;
    }

    public static void SetScreenBrightness(float value)
    {
        // The value is clamped to 0..1 before it is passed to Java.
        float val = Mathf.Clamp01(value);

        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("SetScreenBrightness", val);
    }

    public static void TryKillBackgroundProcesses()
    {
    }

    public static float GetBatteryLevel()
    {
        // Returns the constant 1 whatever the device.
        return 1f;
    }

    public static ulong GetDiskFreeSpace()
    {
        // Returns the constant 1073741824, computed as an int and widened to ulong.
        return 1024*1024*1024;
    }

}

// Stand-in for the crash-report SDK (Bugly) and the project's thin wrapper over it (BuglyInit):
// no reports leave this machine; the settings are kept and logs go to the Unity console.
using System;
using UnityEngine;

public enum LogSeverity
{
    LogDebug,
    LogWarning,
    LogInfo,
    LogAssert,
    LogError,
    LogException
}

public static class BuglyAgent
{
    static bool s_debugMode;
    static string s_appId;
    static string s_userId;
    static bool s_handlerEnabled;

    public static void ConfigDebugMode(bool enable)
    {
        s_debugMode = enable;
    }

    public static void InitWithAppId(string appId)
    {
        s_appId = appId;
    }

    /// <summary>Unhandled exceptions are logged with the app and user they would be reported under.</summary>
    public static void EnableExceptionHandler()
    {
        if (s_handlerEnabled)
            return;
        s_handlerEnabled = true;
        AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            Debug.LogError(string.Format("[crash report, app {0}, user {1}] {2}", s_appId, s_userId, e.ExceptionObject));
    }

    public static void PrintLog(LogSeverity level, string format, params object[] args)
    {
        if (!s_debugMode && level < LogSeverity.LogWarning)
            return;
        string text = args.Length > 0 ? string.Format(format, args) : format;
        if (level >= LogSeverity.LogError)
            Debug.LogError(text);
        else
            Debug.Log(text);
    }

    public static void SetUserId(string userId)
    {
        s_userId = userId;
    }
}

public static class BuglyInit
{
    /// <summary>A device id made from this machine's name and user, stable across runs.</summary>
    public static string GetDeviceID()
    {
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
            return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
        }
    }
}

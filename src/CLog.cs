/*
 * Sends a message to the Unity console at the given level, passing the context along only when it
 * is a Unity object (otherwise as null), and lets callers format the message first.
 */
using System;
using UnityEngine;

/// <summary>
/// Log by level to the engine console; the context object is passed on to it.
/// </summary>
public static class CLog
{
    public static void Log(e_LogLevel level, object context, object message)
    {
        UnityEngine.Object ctx = context as UnityEngine.Object;
        switch (level)
        {
            case e_LogLevel.Normal:
                Debug.Log(message, ctx);
                break;
            case e_LogLevel.Warning:
                Debug.LogWarning(message, ctx);
                break;
            case e_LogLevel.Error:
                Debug.LogError(message, ctx);
                break;
            // Any level not matched above logs an Exception message through LogException, which
            // keeps its stack trace; other messages fall back to an error line.
            default:
                Exception e = message as Exception;
                if (e != null)
                    Debug.LogException(e, ctx);
                else
                    Debug.LogError(message, ctx);
                break;
        }
    }

    public static void LogFormat(e_LogLevel level, object context, string format, params object[] args)
    {
        // String.Format runs before the level is looked at, so a bad format throws before anything
        // is logged.
        Log(level, context, string.Format(format, args));
    }
}

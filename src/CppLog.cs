/*
 * Forwards native log messages to the Unity console: SetCppLog registers OutPutLog, which maps
 * level 3 and above to errors, level 2 to warnings and everything else to plain logs.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;


internal class CppLog
{
	public const string IMPORT_NAME = "AngelicaMobile";

	private delegate void OutPutLogHandle(int logLevel, IntPtr pt, int len);

	/// <summary>
	/// Keeps the delegate reachable so the garbage collector cannot free it while native code still
	/// holds it.
	/// </summary>
	private static CppLog.OutPutLogHandle ifb;

	[DllImport("AngelicaMobile", EntryPoint = "SetLogFunc")]
	private static extern bool SetLogFunc(CppLog.OutPutLogHandle cb);

	public static void SetCppLog()
	{
		CppLog.ifb = new CppLog.OutPutLogHandle(CppLog.OutPutLog);
		CppLog.SetLogFunc(CppLog.ifb);
	}

	private static void OutPutLog(int logLevel, IntPtr pt, int len)
	{
		string text = Marshal.PtrToStringAnsi(pt, len);
		if (logLevel >= 3)
		{
			global::UnityEngine.Debug.LogError(text);
		}
		else if (logLevel == 2)
		{
			global::UnityEngine.Debug.LogWarning(text);
		}
		else
		{
			global::UnityEngine.Debug.Log(text);
		}
	}
}

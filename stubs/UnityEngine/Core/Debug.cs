// Stand-in for UnityEngine.Debug: logs to the console and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public enum LogType { Error, Warning = 2, Log, Exception }

	public class Debug
	{
		public static void Log(object message) => Write(LogType.Log, message);
		/// <summary>
		/// The context object is ignored in this stub; Unity uses it to highlight that object in
		/// the editor.
		/// </summary>
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
		public static void LogException(Exception exception, Object context) => LogException(exception);

		static void Write(LogType type, object message, string stackTrace = null)
		{
			string text = message == null ? "Null" : message.ToString();
			if (stackTrace == null && type != LogType.Log && type != LogType.Warning) stackTrace = Environment.StackTrace;
			string prefix = type == LogType.Log ? "" : type + ": ";
			if (type == LogType.Log || type == LogType.Warning) Console.Out.WriteLine(prefix + text);
			else Console.Error.WriteLine(prefix + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
			Application.RaiseLog(text, stackTrace ?? "", type);
		}
	}
}

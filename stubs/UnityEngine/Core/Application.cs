// Stand-in for UnityEngine.Application: the player's paths, platform and settings, Quit and the log callbacks.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian,
		Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
		Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}

	public class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public delegate void LowMemoryCallback();
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;

		public static string dataPath { get; internal set; } = Path.GetFullPath("Assets");
		public static string streamingAssetsPath { get; internal set; } = Path.GetFullPath("Assets/StreamingAssets");
		/// <summary>
		/// A fixed folder under the system temp path in this stub; Unity picks a per-platform
		/// folder named after the company and product.
		/// </summary>
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game-persistent");
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever the host; Unity reports the platform the
		/// player actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		public static NetworkReachability internetReachability =>
			NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback)
				? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.Name.StartsWith("zh")) return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				foreach (SystemLanguage l in Enum.GetValues(typeof(SystemLanguage)))
					if (l.ToString() == c.EnglishName.Split(' ')[0]) return l;
				return c.Name == "" ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		public static void Quit() => PlayerLoop.s_quitRequested = true;
		// no browser here: the URL goes to the log
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
			logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
		}
	}
}

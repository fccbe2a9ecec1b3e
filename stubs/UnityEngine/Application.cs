// Stands in for the Unity engine: Application, whose language and reachability follow this machine, and whose platform, language and reachability the host or a test may set.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hugarian = 18
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isQuitting { get; internal set; }

		/// <summary>The platform the game believes it runs on; the host or a test may set it.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		public static bool isMobilePlatform
		{
			get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
		}

		/// <summary>The device's language: this machine's UI culture (LANG), Unknown for one SystemLanguage does not name.</summary>
		public static SystemLanguage systemLanguage { get; set; } = LanguageOf(CultureInfo.CurrentUICulture);

		static SystemLanguage LanguageOf(CultureInfo culture)
		{
			SystemLanguage language;
			string name = new CultureInfo(culture.TwoLetterISOLanguageName).EnglishName.Split(' ')[0];
			return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
		}

		static NetworkReachability? reachability;

		/// <summary>As a desktop player reports it: the local network while an interface other than loopback is up; a test may set it.</summary>
		public static NetworkReachability internetReachability
		{
			get
			{
				return reachability ?? (NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
			}
			set { reachability = value; }
		}

		public static string productName { get; } = "Game";
		public static string companyName { get; } = "elbeRo";

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>The folder PlayerPrefs and saves live in; the environment variable UNITY_PERSISTENT_DATA_PATH sets it.</summary>
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", companyName, productName);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		/// <summary>At the end of the frame, writes the screen (blank: nothing is drawn) as a PNG, superSize times as large.</summary>
		public static void CaptureScreenshot(string filename, int superSize = 0)
		{
			int scale = Mathf.Max(1, superSize);
			FrameLoop.AtEndOfFrame(() => BlankPng.Write(filename, Screen.width * scale, Screen.height * scale));
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static float dpi { get; } = 160f;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static bool supportsRenderTextures { get { return true; } }
	}
}

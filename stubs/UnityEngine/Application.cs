// Stand-in for UnityEngine's Application, RuntimePlatform, PlayerPrefs, Screen, SleepTimeout, Time, Debug
// and SystemLanguage.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer }

	public enum SystemLanguage
	{
		Arabic, ChineseSimplified, ChineseTraditional, English, French, German, Indonesian, Italian, Japanese,
		Korean, Portuguese, Russian, Spanish, Turkish, Vietnamese
	}

	public static class Application
	{
		static string dataPath;

		// ~/.garden-game unless the host sets another folder.
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".garden-game");
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
			set { dataPath = value; }
		}
		public static string identifier = "com.example.garden";
		public static string version = "1.0";
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		// No browser here: the URL is printed.
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	// Kept in PlayerPrefs.json in persistentDataPath, read when first used, written on Save() and at quit.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, int> Data
		{
			get
			{
				if (ints == null)
					ints = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
				return ints;
			}
		}
		internal static void Forget() { ints = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Data.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented)); }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	// Game time: advances only by Host.Frame, 1/30 s a frame.
	public static class Time
	{
		public static float deltaTime { get { return Host.FrameTime; } }
	}

	// Log lines go to standard output; errors and warnings say so. Errors are also kept in Host.Errors.
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
			Host.Errors.Add(message == null ? "Null" : message.ToString());
		}
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
	}
}

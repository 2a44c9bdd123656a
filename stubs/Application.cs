// Stand-in for Unity's Application, Debug, PlayerPrefs, SystemInfo, Screen, Time and Resources (UnityEngine): settings from the environment, output to Player.Records.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		public static bool isEditor { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		// PERSISTENT_DATA_PATH, else "witch-slots" in the user's local application data; made when read.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "witch-slots");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// In this stub the URL is only recorded and nothing is opened, whereas Unity hands it to
		/// the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Player.Record("url: " + url); }
		/// <summary>
		/// In this stub the request is only recorded and the program keeps running, unlike a Unity
		/// player, which quits.
		/// </summary>
		public static void Quit() { Player.Record("quit"); }

		// Writes a blank 1x1 PNG.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, blankPng);
			Player.Record("screenshot: " + filename);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Record("log: " + message); }
		public static void LogWarning(object message) { Player.Record("warning: " + message); }
		public static void LogError(object message) { Player.Record("error: " + message); }
	}

	// Kept in memory; written to PlayerPrefs.txt in the persistent folder on Save (one "type<TAB>key<TAB>value" a line, escaped).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null) Load();
				return prefs;
			}
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			prefs = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
				prefs[key] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
			}
		}

		/// <summary>
		/// In this stub nothing reaches the file except through this call, whereas Unity also
		/// writes the prefs when the application quits.
		/// </summary>
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Prefs)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(value));
			}
			File.WriteAllLines(FilePath, lines);
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll() { Prefs.Clear(); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			// Without DEVICE_UNIQUE_ID every run gets the same fixed string, not a per-device
			// value as in Unity.
			get { return Environment.GetEnvironmentVariable("DEVICE_UNIQUE_ID") ?? "5eed0f5a1c0ffee1"; }
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static int sleepTimeout { get; set; }
	}

	public static class Time
	{
		public static float time { get { return (float)Player.timeD; } }
		public static float deltaTime { get { return Player.frameTime; } }
	}

	public static class Resources
	{
		// Every live object of the type, active or not.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Object.all.FindAll(o => type.IsInstanceOfType(o)).ToArray();
		}
	}
}

// Stand-in for Unity's runtime services (Time, Input, Screen, PlayerPrefs, Resources, Debug,
// Application, WaitForSeconds) and the script attributes; the host drives them through Engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public enum KeyCode { None, Escape, R, Space, Return }

	public static class Input
	{
		internal static bool button;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		/// <summary>
		/// Records and prints the URL; nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.openedUrls.Add(url);
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Resources
	{
		// There is no art: every sprite is a blank placeholder named after its path.
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(Sprite)) return null;
			return (T)(Object)new Sprite { name = path };
		}
	}

	/// PlayerPrefs persist in a file: the PLAYERPREFS_FILE setting, else ~/.hospital-playerprefs.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".hospital-playerprefs");

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return values;
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		/// <summary>
		/// A value stored with SetString still reads as an int here if it parses; Unity keeps int
		/// and string entries apart and returns the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values().TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() { Values().Clear(); Save(); }
		static void Set(string key, string value) { Values()[key] = value; Save(); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			// Newlines in a value are saved as spaces so each entry stays on one line; Unity keeps
			// the string as set.
			foreach (KeyValuePair<string, string> kv in Values()) lines.Add(kv.Key + "\t" + kv.Value.Replace('\n', ' '));
			File.WriteAllLines(path, lines);
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}

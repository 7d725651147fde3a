// Stand-in of Unity's platform services: Time, Input, Screen, Application, PlayerPrefs, Debug, SystemInfo, Profiler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Platform services backed by the process: a clock moved forward through Advance, a single
	/// pointer and a key set that EndFrame clears, fixed screen values, and PlayerPrefs kept as
	/// Base64 lines in a file under the temp folder.
	/// </summary>
	public static class Time
	{
		static DateTime s_Start = DateTime.Now;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Always equals time, unlike Unity, where fixedTime is the time of the latest FixedUpdate
		/// step.
		/// </summary>
		public static float fixedTime { get { return time; } }
		public static float realtimeSinceStartup { get { return (float)(DateTime.Now - s_Start).TotalSeconds; } }
		internal static void Advance(float dt) { deltaTime = dt; time += dt; }
		internal static void Reset() { deltaTime = 0; time = 0; s_Start = DateTime.Now; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static bool s_Held, s_Down, s_Up;
		static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		/// <summary>
		/// Only button 0 is tracked, so any other button always reads false here, whereas Unity
		/// also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static void ResetInputAxes() { s_Down = s_Up = false; s_Keys.Clear(); }

		// The player's side: press or release the finger, hold a key for the coming frame.
		public static void SetMouseButton(bool pressed)
		{
			if (pressed && !s_Held) s_Down = true;
			if (!pressed && s_Held) s_Up = true;
			s_Held = pressed;
		}
		public static void PressKey(KeyCode key) { s_Keys.Add(key); }
		internal static void EndFrame() { s_Down = s_Up = false; s_Keys.Clear(); }
		internal static void Reset() { EndFrame(); s_Held = false; mousePosition = Vector3.zero; acceleration = new Vector3(0, 0, -1); }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown }

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum SystemLanguage { Japanese, English }

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static string temporaryCachePath = Path.Combine(Path.GetTempPath(), "game-cache");
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Engine.Print("open url: " + url); }
		public static void Quit() { Engine.Quit(); }
	}

	// Kept in a file under persistentDataPath, written by Save() and at quit.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, string>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File)) {
						int tab = line.IndexOf('\t');
						if (tab > 0) s_Values[Decode(line.Substring(0, tab))] = Decode(line.Substring(tab + 1));
					}
				return s_Values;
			}
		}
		static string Encode(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
		static string Decode(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }
		internal static void Reset() { s_Values = null; }

		public static void SetInt(string key, int value) { Values[key] = "i" + value; }
		public static void SetFloat(string key, float value) { Values[key] = "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = "s" + value; }
		public static int GetInt(string key)
		{
			string v;
			int r;
			return Values.TryGetValue(key, out v) && v[0] == 'i' && int.TryParse(v.Substring(1), out r) ? r : 0;
		}
		public static float GetFloat(string key)
		{
			string v;
			float r;
			return Values.TryGetValue(key, out v) && v[0] == 'f' && float.TryParse(v.Substring(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : 0f;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : defaultValue;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void Save()
		{
			if (s_Values == null) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in s_Values) lines.Add(Encode(kv.Key) + "\t" + Encode(kv.Value));
			System.IO.File.WriteAllLines(File, lines);
			Engine.Print("prefs saved");
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild = false;
		// Debug.Log lines are printed only when this is on (the player's -v option).
		public static bool logEnabled = true;
		public static void Log(object message) { if (logEnabled) Engine.Print("log: " + message); }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
	}
}

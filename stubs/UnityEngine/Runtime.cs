// Stand-in for Unity's Time, Application, Screen, Debug, PlayerPrefs, Resources, Input, Handheld,
// RenderSettings and GUILayout, written for this project's scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Reset() { timeScale = 1f; time = timeSinceLevelLoad = realtimeSinceStartup = 0; frameCount = 0; }
		internal static void Advance()
		{
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			// Grows by the fixed frame time here, unlike Unity, where it follows the wall clock.
			realtimeSinceStartup += Engine.FrameTime;
			frameCount++;
		}
	}

	public enum SystemLanguage { English, Korean }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; }
		public static SystemLanguage systemLanguage
		{
			// Only Korean or English, read from the LANG variable; Unity reports the device's
			// language from its full list.
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English; }
		}
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.QuitRequested = true; Engine.Out.WriteLine("[quit]"); }
		/// <summary>
		/// Only prints the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Out.WriteLine("[open] " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine("[log] " + message); }
		public static void LogError(object message) { Engine.LogError(message + ""); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Out.WriteLine("[vibrate]"); }
	}

	/// <summary>A string store kept in a file, one escaped key and value a line.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		internal static void Open(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (var line in File.ReadAllLines(file))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Every set writes the file at once, while Unity writes prefs to disk only on Save or
		/// quit.
		/// </summary>
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); Save(); }
		public static void Save()
		{
			if (path != null) File.WriteAllLines(path, values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>The text file at path (without its extension) under the game's Resources folder.</summary>
		public static Object Load(string path)
		{
			// Loads only text files, as TextAsset, where Unity loads any asset type.
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Touches and keys as the host sets them for the coming frames.</summary>
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly Dictionary<KeyCode, int> pressedInFrame = new Dictionary<KeyCode, int>();

		internal static void Reset() { touches = new Touch[0]; held.Clear(); pressedInFrame.Clear(); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>True only in the frame that the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && pressedInFrame[key] == Time.frameCount; }

		/// <summary>Host: the touches that the next frame sees.</summary>
		public static void SetTouches(params Touch[] now) { touches = now; }
		/// <summary>Host: holds or lets go of a key.</summary>
		public static void SetKey(KeyCode key, bool down) { if (!down) held.Remove(key); else if (held.Add(key)) pressedInFrame[key] = Time.frameCount; }
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode;
		public static Color fogColor;
		public static float fogStartDistance, fogEndDistance, fogDensity;
		public static Color ambientLight;
		internal static void Reset() { fog = false; fogMode = FogMode.ExponentialSquared; fogColor = ambientLight = Color.gray; fogStartDistance = 0; fogEndDistance = 300; fogDensity = 0.01f; }
	}

	public static class GUILayout
	{
		public static void Label(string text) { Engine.GuiText.Add(text); }
	}
}

// Stand-in for Unity's Application, Time, Resources, PlayerPrefs, SystemInfo, Debug and GUI, as the
// host sets them up: scenes from BuildSettings.txt, prefs in one plain text file, logs to stdout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum SystemLanguage { Arabic, Chinese, English, French, German, Italian, Japanese, Korean, Polish, Portuguese, Russian, Spanish, Swedish, Thai, ChineseSimplified, ChineseTraditional }
	public enum DeviceType { Handheld, Console, Desktop }
	public enum NPOTSupport { None, Restricted, Full }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName;
		internal static string levelToLoad;
		internal static bool quit;

		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void LoadLevel(int index) { levelToLoad = Engine.buildScenes[index].Key; }
		/// <summary>
		/// Sets the quit flag on every platform, the editor included, where Unity ignores Quit.
		/// </summary>
		public static void Quit() { quit = true; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed device values, while Unity reports the real machine's hardware.
		/// </summary>
		public static string operatingSystem = "Linux 6.1 64bit", graphicsDeviceName = "NVIDIA GeForce GTX 1060", graphicsDeviceVendor = "NVIDIA Corporation", graphicsDeviceVersion = "OpenGL 4.5";
		public static DeviceType deviceType = DeviceType.Desktop;
		public static int systemMemorySize = 16384, processorCount = 4;
		public static NPOTSupport npotSupport = NPOTSupport.Full;
	}

	public static class Time
	{
		internal const float FrameTime = 1 / 60f;
		public static float timeScale = 1;
		/// <summary>
		/// Each frame lasts exactly 1/60 second times timeScale, unlike Unity, which measures real
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return FrameTime; } }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
				string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
				if (files.Length == 0) return null;
				string ext = Path.GetExtension(files[0]);
				if (ext == ".prefab") asset = SceneText.Build(files[0], false)[0];
				else if (ext == ".xml" || ext == ".txt") asset = new TextAsset { text = File.ReadAllText(files[0]) };
				else asset = new AudioClip();
				asset.name = Path.GetFileName(path);
				loaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>
		/// Does nothing and returns nothing, unlike Unity's, which frees unreferenced assets and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split(new[] { '\t' }, 3);
				if (parts.Length < 3) continue;
				string text = parts[2].Replace("\\n", "\n").Replace("\\\\", "\\");
				values[parts[0]] = parts[1] == "int" ? int.Parse(text) : parts[1] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
		}

		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> v in values)
				lines.Add(v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n"));
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void LogWarning(object message) { Engine.Write("Warning: " + message); }
		/// <summary>
		/// Draws nothing, while Unity shows such lines in the editor.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class GUI
	{
		/// <summary>
		/// Only records the text for Show, and nothing is drawn.
		/// </summary>
		public static void Label(Rect position, string text) { Engine.guiLabels.Add(text); }

		public static bool Button(Rect position, string text)
		{
			Engine.guiLabels.Add("[" + text + "]");
			// True only when the host pressed this exact label for the frame, never on a mouse
			// click.
			if (Engine.guiPress != text) return false;
			Engine.guiPress = null;
			return true;
		}
	}
}

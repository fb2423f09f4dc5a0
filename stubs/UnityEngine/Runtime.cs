// Stand-in for Unity 4's runtime services (Time, Application, Screen, PlayerPrefs, Debug, LayerMask,
// Resources, yield instructions): not Unity's code, written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>One frame is 1/60 s of real time; scaled by timeScale for game time.</summary>
		public const float FrameLength = 1f / 60f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get { return FrameLength; } }
		public static float fixedDeltaTime { get; set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; }

		internal static void Reset()
		{
			deltaTime = 0; time = 0; timeSinceLevelLoad = 0; realtimeSinceStartup = 0; frameCount = 0;
			timeScale = 1f; fixedDeltaTime = FrameLength;
		}

		internal static void Advance()
		{
			frameCount++;
			deltaTime = FrameLength * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += FrameLength;
		}

		internal static void LevelLoaded() { timeSinceLevelLoad = 0f; }

		static Time() { Reset(); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen { get; set; }
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout { get; set; }

		public static void SetResolution(int w, int h, bool full)
		{
			width = w; height = h; fullScreen = full;
		}
	}

	/// <summary>The device: its model comes from the setting UNITY_DEVICE_MODEL (default "PC").</summary>
	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_MODEL") ?? "PC"; } }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>The device's language: the setting UNITY_SYSTEM_LANGUAGE (a SystemLanguage name), else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), out language) ? language : SystemLanguage.English;
			}
		}
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static bool isLoadingLevel { get { return Host.Loading; } }
		/// <summary>Set by Quit(); the host stops when it sees it.</summary>
		public static bool quitRequested { get; private set; }

		internal static void Reset() { loadedLevel = -1; loadedLevelName = ""; quitRequested = false; targetFrameRate = -1; }

		internal static void SetLoaded(int index, string name) { loadedLevel = index; loadedLevelName = name; }

		public static void LoadLevel(int index) { Host.RequestLoad(index); }
		public static void LoadLevel(string name) { int i = Index(name); if (i >= 0) Host.RequestLoad(i); }
		public static AsyncOperation LoadLevelAsync(int index) { return Host.RequestLoadAsync(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoadAsync(Index(name)); }

		static int Index(string name)
		{
			int i = Host.SceneIndex(name);
			if (i < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it is not added to the build settings.");
			return i;
		}

		public static void OpenURL(string url) { Debug.Write("Application.OpenURL: would open " + url); }

		public static void Quit()
		{
			quitRequested = true;
			Debug.Write("Application.Quit: the player would close now");
		}
	}

	/// <summary>Saved in one plain file: UNITY_PLAYERPREFS names it, else PlayerPrefs.json in the current folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> values = new Dictionary<string, string[]>();

		public static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json"); }
		}

		internal static void Reload()
		{
			values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
				: new Dictionary<string, string[]>();
		}

		static PlayerPrefs() { Reload(); }

		static void Set(string key, string type, string value)
		{
			values[key] = new[] { type, value };
			Save();
		}

		static string Get(string key, string type)
		{
			string[] v;
			return values.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
		}

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		internal static void Write(string line)
		{
			line = line.Replace("\r", "").Replace("\n", " ");
			Host.Log.Add(line);
			Host.Output?.Invoke(line);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Host.Report(exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}

	/// <summary>The project's layers (Unity's TagManager data).</summary>
	public struct LayerMask
	{
		static readonly string[] layers = new string[32];

		static LayerMask()
		{
			layers[0] = "Default"; layers[1] = "TransparentFX"; layers[2] = "Ignore Raycast"; layers[4] = "Water";
			layers[8] = "CHARACTER_CONTROLLER_DEFAULT"; layers[9] = "ENEMY"; layers[10] = "BodyParts";
			layers[11] = "CHARACTER_JUMP_GOING_UP"; layers[12] = "DESTRUCTIBLE_NORMAL"; layers[13] = "Destroyed";
			layers[14] = "JUMP_IGNORABLE"; layers[15] = "IGNORE_ALL"; layers[16] = "CAMERAFADE";
		}

		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

		public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? layers[layer] ?? "" : ""; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; }
		public int priority { get; set; }
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown, Hungarian = Hugarian
	}
}

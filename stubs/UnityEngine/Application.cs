// Stand-in for the engine's application services: the platform (Android, the game's target),
// PlayerPrefs kept in a file the host names, Resources loaded from blank placeholder files,
// frame time, system info and debug drawing (nothing is drawn).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; }

		// Ends the host's run.
		public static void Quit()
		{
			Host.Print("quit");
			Host.quitRequested = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.DeltaTime; } }
	}

	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}

	// Kept in memory; loaded from and written by Save() to the file the host names (Host.PrefsFile).
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (Host.PrefsFile != null && File.Exists(Host.PrefsFile))
						foreach (string line in File.ReadAllLines(Host.PrefsFile))
						{
							int eq = line.LastIndexOf('=');
							int v;
							if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v)) values[line.Substring(0, eq)] = v;
						}
				}
				return values;
			}
		}

		// Forgets what is in memory, so the next use reads the file again.
		internal static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			if (Host.PrefsFile == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			lines.Sort(StringComparer.Ordinal);
			File.WriteAllLines(Host.PrefsFile, lines);
		}
	}

	public sealed class AsyncOperation
	{
	}

	// Loads Assets/Resources/<path>.<ext> from beside the program: .png a Texture2D, .wav an
	// AudioClip, .prefab a blank placeholder object outside the scene; the same object each time.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object found;
			if (loaded.TryGetValue(path, out found)) return found;
			string file = Path.Combine(Host.ResourcesFolder, path);
			if (File.Exists(file + ".png")) found = new Texture2D();
			else if (File.Exists(file + ".wav")) found = new AudioClip();
			else if (File.Exists(file + ".prefab")) found = new GameObject(Path.GetFileName(path), true, true);
			if (found == null) return null;
			found.name = found is GameObject ? found.name : path;
			loaded[path] = found;
			return found;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}

// Stand-in for the Unity engine's services: Time, Input, KeyCode, Application, Resources, TextAsset, PlayerPrefs, Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Host.FrameTime;
	}

	public enum KeyCode { None, Return, Escape, Space, A, I, K, M, Q, S, Z, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Host.heldKeys.ContainsKey(key);
		// The host has no mouse: no button is ever down and the pointer rests at the origin.
		public static bool GetMouseButton(int button) => false;
		public static Vector3 mousePosition => Vector3.zero;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) => Host.LoadLevel(name);
		/// <summary>
		/// Only reports the address to the host; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Host.Report("url " + url);
		public static void Quit()
		{
			Host.Report("quit");
			Host.QuitRequested = true;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string name, string text) { this.name = name; this.text = text; }
	}

	public static class Resources
	{
		// Unity's Resources folder, copied beside the program.
		static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			foreach (var ext in new[] { ".txt", ".csv", ".bytes" })
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file)) return new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
			}
			// A path with no file or prefab still gives a blank GameObject here, where Unity's
			// Resources.Load returns null.
			return Host.BuildPrefab(path) ?? Blank(path);
		}

		public static Object Load(string path, Type type)
		{
			var found = Load(path);
			// Unity returns null when nothing of the asked type is found; here a new blank
			// instance comes back instead, if the type is an Object with a parameterless
			// constructor.
			if (type.IsInstanceOfType(found)) return found;
			// missing art of another kind: a blank one of that type
			return type.IsSubclassOf(typeof(Object)) && type.GetConstructor(Type.EmptyTypes) != null ? (Object)Activator.CreateInstance(type) : null;
		}

		// Missing art: a blank object named after the path.
		static GameObject Blank(string path)
		{
			Host.PrefabDepth++;
			try { return new GameObject(Path.GetFileName(path)); }
			finally { Host.PrefabDepth--; }
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		// The save file beside the program; a later start reads it.
		public static string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static PlayerPrefs() => Read();

		public static void Read()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (var line in File.ReadAllLines(FilePath))
			{
				var cols = line.Split('\t', 3);
				if (cols.Length < 3) continue;
				values[cols[1]] = cols[0] switch
				{
					"i" => int.Parse(cols[2]),
					"f" => float.Parse(cols[2], System.Globalization.CultureInfo.InvariantCulture),
					_ => cols[2].Replace("\\n", "\n"),
				};
			}
		}

		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";

		public static void DeleteAll()
		{
			values.Clear();
			if (File.Exists(FilePath)) File.Delete(FilePath);
		}

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string text = pair.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString().Replace("\n", "\\n");
				lines.Add(type + "\t" + pair.Key + "\t" + text);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}
}

// The start: plays the part of Unity's player. It builds the scene named on the command line (Title when none),
// then reads commands from standard input, one a line, and lets the game run between them.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Host.Output = Console.Out;
			Start(args.Length > 0 ? args[0] : "Title");
			string line;
			while (!Host.QuitRequested && (line = Console.In.ReadLine()) != null) Command(line);
		}

		// Joins the scene and prefab builders to the engine and loads the first scene.
		public static void Start(string scene)
		{
			Host.SceneBuilder = Scenes.Build;
			Host.PrefabBuilder = Prefabs.Build;
			Host.Start(scene);
			Host.Frame();
		}

		public static void Command(string line)
		{
			// Splits into at most two pieces: the command and the rest of the line. Blank lines
			// and lines starting with "#" are ignored.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "click":
					// One frame runs after the click so its effect lands before the next command
					// is read.
					tk2dButton.Click(arg);
					Host.Frame();
					break;
				case "key":
					string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 0 || !Enum.TryParse(parts[0], out KeyCode key))
					{
						Console.Error.WriteLine("unknown key: " + arg);
						break;
					}
					// With no duration, a key is held for a single frame time.
					float seconds = Host.FrameTime;
					if (parts.Length > 1 && !Seconds(parts[1], out seconds))
					{
						Console.Error.WriteLine("bad command: " + line);
						break;
					}
					Host.HoldKey(key, seconds);
					Host.Run(seconds);
					break;
				case "wait":
					if (Seconds(arg, out float wait)) Host.Run(wait);
					else Console.Error.WriteLine("bad command: " + line);
					break;
				case "seed":
					if (int.TryParse(arg, out int seed)) UnityEngine.Random.InitState(seed);
					else Console.Error.WriteLine("bad command: " + line);
					break;
				default:
					Console.Error.WriteLine("unknown command: " + line);
					break;
			}
		}

		/// <summary>
		/// Invariant culture, so "0.5" parses the same way on any system locale.
		/// </summary>
		static bool Seconds(string s, out float seconds) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
	}
}

// The start program's commands: each line sets input the way a person would give it and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Player
{
	public static class Game
	{
		/// <summary>Registers the placeholder scenes and builds scene 0, as Unity's player starts.</summary>
		public static void Start()
		{
			Scenes.Register();
			Host.Boot(Scenes.First);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n && !Host.HasQuit; i++) Host.Step();
		}

		/// <summary>Runs one command line; see README for the list.</summary>
		public static void Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			string[] w = Words(line);
			string rest = line.Substring(w[0].Length).Trim();
			switch (w[0].ToLowerInvariant())
			{
				case "wait": Frames(Int(w, 1, 1)); break;
				case "press":
				case "hold": Held(w[1], 1f, Int(w, 2, 1)); break;
				case "axis": Held(w[1], Float(w, 2), Int(w, 3, 1)); break;
				case "down": Input.Set(w[1], w.Length > 2 ? Float(w, 2) : 1f); break;
				case "up": Input.Set(w[1], 0f); break;
				case "click": GUI.Click(rest); Frames(1); break;
				case "quit":
					Host.Quit();
					for (int i = 0; i < 600 && !Host.HasQuit; i++) Host.Step();
					break;
				default: throw new FormatException("unknown command: " + line);
			}
		}

		/// <summary>Splits a line into words; Unity's joystick keys are names with spaces ("joystick button 0",
		/// "joystick 1 button 0") and stay one word.</summary>
		static string[] Words(string line)
		{
			var w = new List<string>(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
			int j = w.FindIndex(x => x.Equals("joystick", StringComparison.OrdinalIgnoreCase));
			int b = w.FindIndex(x => x.Equals("button", StringComparison.OrdinalIgnoreCase));
			if (j > 0 && b > j && b + 1 < w.Count)
			{
				w[j] = string.Join(" ", w.GetRange(j, b + 2 - j));
				w.RemoveRange(j + 1, b + 1 - j);
			}
			return w.ToArray();
		}

		static void Held(string name, float value, int frames)
		{
			Input.Set(name, value);
			Frames(frames);
			Input.Set(name, 0f);
		}

		static int Int(string[] w, int i, int fallback)
		{
			return w.Length > i ? int.Parse(w[i], CultureInfo.InvariantCulture) : fallback;
		}
		static float Float(string[] w, int i)
		{
			if (w.Length <= i) throw new FormatException("missing value: " + string.Join(" ", w));
			return float.Parse(w[i], CultureInfo.InvariantCulture);
		}
	}
}

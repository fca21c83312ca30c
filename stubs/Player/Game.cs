// The start program's commands: each line sets input the way a person would give it and runs frames.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player
{
	public static class Game
	{
		/// <summary>Registers the placeholder scenes and builds scene 0, as Unity's player starts; with a
		/// scene name, scene 0 hands on to that scene instead of BootConfig (see Scenes.Scene0).</summary>
		public static void Start(string scene = null)
		{
			Scenes.StartScene = scene;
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
			// A name with spaces is written in quotes: press "joystick button 0", axis "Mouse X" 1 30.
			string[] w = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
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
				case "mouse": Input.SetMousePosition(Float(w, 1), Float(w, 2)); break;
				case "quit":
					Host.Quit();
					for (int i = 0; i < 600 && !Host.HasQuit; i++) Host.Step();
					break;
				default: throw new FormatException("unknown command: " + line);
			}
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

// Test helper: runs the Player in-process in a fresh temporary working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public sealed class GameRun : IDisposable
	{
		readonly string previousDirectory = Environment.CurrentDirectory;
		public readonly string Directory = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

		readonly string scene;

		/// <summary>Starts the game at scene 0, or with a scene name as the Player's --scene does.</summary>
		public GameRun(string directory = null, string scene = null)
		{
			if (directory != null) Directory = directory;
			this.scene = scene;
			System.IO.Directory.CreateDirectory(Directory);
			Environment.CurrentDirectory = Directory;
			Host.Echo = false;
			Player.Game.Start(scene);
		}

		/// <summary>Starts the game again in the same working directory, as a second run of the program.</summary>
		public void Restart() { Player.Game.Start(scene); }

		public GameRun Run(params string[] commands)
		{
			foreach (var c in commands) Player.Game.Run(c);
			return this;
		}

		public static T Live<T>() where T : Component
		{
			return Host.AllObjects().SelectMany(o => o.GetComponents<T>()).Single();
		}
		/// <summary>The first live object of that name.</summary>
		public static GameObject Named(string name) { return Host.AllObjects().First(o => o.name == name); }
		public static int Count<T>() where T : Component
		{
			return Host.AllObjects().Sum(o => o.GetComponents<T>().Length);
		}
		/// <summary>The exceptions logged, in full, so a failing assertion shows them.</summary>
		public static void NoExceptions()
		{
			string logged = string.Join("\n", Host.LogLines.Where(l => l.StartsWith("[Exception]")));
			Assert.True(logged.Length == 0, logged);
		}
		public static int Logged(string text) { return Host.LogLines.Count(l => l.Contains(text)); }

		public Dictionary<string, int> Saved(string file)
		{
			var d = new Dictionary<string, int>();
			Assert.True(FileLoader.Load(file, d), file + " was not written");
			return d;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = previousDirectory;
			try { System.IO.Directory.Delete(Directory, true); } catch (IOException) { }
		}
	}
}

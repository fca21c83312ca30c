// The start program: plays Unity's player for the built game. It builds scene 0, then runs frames
// and feeds the input commands read from FILE or standard input (see README). `--scene NAME` starts
// at a named scene, as Unity's editor plays one scene: scene 0's singletons, then NAME.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int a = args.Length > 1 && args[0] == "--scene" ? 2 : 0;
			TextReader input = args.Length > a ? new StreamReader(args[a]) : Console.In;
			Game.Start(a == 2 ? args[1] : null);
			string line;
			while (!Host.HasQuit && (line = input.ReadLine()) != null)
			{
				try { Game.Run(line); }
				catch (FormatException e) { Console.Error.WriteLine(e.Message); }
			}
			Console.WriteLine("Host: " + Host.FrameCount + " frames, " + Host.ErrorCount + " errors, " + Host.ExceptionCount + " exceptions");
			return Host.ExceptionCount == 0 ? 0 : 1;
		}
	}
}

// The start program: plays Unity's player for the built game. It builds scene 0, then runs frames
// and feeds the input commands read from FILE or standard input (see README).
using System;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			Game.Start();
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

// The start: plays the host's part for the game. It builds what the first scene holds, runs the frame loop and
// reads typed commands, one a line, as the player's input (see README.md).
using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			FirstScene.Build();
			FrameLoop.Step();
			Console.WriteLine("started; commands: wait SECONDS, screen, quit");
			string line;
			while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				if (!Run(line))
					break;
			}
			FrameLoop.Quit();
			Console.WriteLine("quit");
			return 0;
		}

		/// <summary>Runs one command; false ends the game.</summary>
		static bool Run(string line)
		{
			var parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			var argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (parts[0].ToLowerInvariant())
			{
				case "wait":
					float seconds;
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{
						Console.WriteLine("wait needs a number of seconds");
						return true;
					}
					FrameLoop.Run(seconds);
					Console.WriteLine("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
					return true;
				case "screen":
					ScreenPrinter.Print(Console.Out);
					return true;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command: " + parts[0]);
					return true;
			}
		}
	}
}

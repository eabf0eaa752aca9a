// The start: runs the game in the engine stand-in and plays it from commands read line by line
// from standard input, e.g. printf 'press Tapper\nshow\n' | dotnet run --project host
using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int width = Screen.DefaultWidth;
			int height = Screen.DefaultHeight;
			string prefs = null;
			bool verbose = false;
			for (int i = 0; i < args.Length; i++)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--width":
						width = int.Parse(value, CultureInfo.InvariantCulture);
						i++;
						break;
					case "--height":
						height = int.Parse(value, CultureInfo.InvariantCulture);
						i++;
						break;
					case "--prefs":
						prefs = value;
						i++;
						break;
					case "--verbose":
						verbose = true;
						break;
					default:
						Console.Error.WriteLine("usage: host [--width W] [--height H] [--prefs DIR] [--verbose]  (PlayerPrefs folder also from $PLAYERPREFS_DIR)");
						return 2;
				}
			}

			// Debug.Log goes to standard error with --verbose; exceptions from the game always do.
			Debug.Quiet = !verbose;
			GameHost host = new GameHost();
			host.Start(prefs, width, height);
			Console.WriteLine("The zombie idle game on the engine stand-in, " + width + "x" + height + ", scene " + host.SceneName + ".");
			Console.WriteLine("Commands: " + GameHost.Commands);

			string line;
			while (!host.HasQuit && (line = Console.ReadLine()) != null)
			{
				Console.Write(host.Execute(line));
				Console.Out.Flush();
			}
			host.Quit();
			return 0;
		}
	}
}

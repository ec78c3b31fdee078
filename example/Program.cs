using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the game as the phone's player does, taking commands from standard input:
/// wait S, tap X Y, drag X1 Y1 X2 Y2 S, key NAME, look, look NAME.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		int prefs = Array.IndexOf(args, "--prefs");
		Player.Start(args.Contains("--desktop"), args.Contains("--debug"), prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : null);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
			try
			{
				switch (w[0])
				{
					case "wait": Player.Wait(f(1)); break;
					case "tap": Player.Tap(f(1), f(2)); break;
					case "drag": Player.Drag(f(1), f(2), f(3), f(4), f(5)); break;
					case "key": Player.Key(w[1]); break;
					case "look": Console.Write(w.Length > 1 ? Player.Look(w[1]) + Environment.NewLine : Player.Look()); break;
					default: Console.WriteLine("unknown command: " + w[0]); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("bad command: " + line);
			}
		}
		if (Host.QuitRequested) Console.WriteLine("Application.Quit");
		return 0;
	}
}

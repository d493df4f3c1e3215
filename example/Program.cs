// The host: does what the engine does at launch (loads scene 0 and runs frames), takes one command a
// line from standard input and shows the screen as text. Ends at end of input, "quit" or
// Application.Quit, after sending OnApplicationQuit.
using System;
using EngineStandIn;

static class Program
{
	const string Help = "commands: frames N | screen | press N|TEXT | click X Y | key NAME | hold NAME N | quit";

	static int Main(string[] args)
	{
		Engine.PlayerPrefsPath = args.Length > 1 && args[0] == "--prefs" ? args[1] : "playerprefs.txt";
		Scenes.TimeServerUrl = TimeServer.TimeServer.Start();
		Scenes.Start();
		Console.WriteLine(Help);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			if (!Run(line.Trim())) Console.WriteLine(Help);
		}
		Engine.Quit();
		return 0;
	}

	static bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int n;
		float x, y;
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		// The rest of the line as typed, so a button text with several spaces matches.
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "frames":
				if (!int.TryParse(rest, out n)) return false;
				Engine.Frames(n);
				return true;
			case "screen":
				foreach (Control c in Engine.Screen) Console.WriteLine(c);
				return true;
			case "press":
				if (!(int.TryParse(rest, out n) ? Engine.Press(n) : Engine.Press(rest))) Console.WriteLine("no button " + rest + " on the screen");
				return true;
			case "click":
				if (words.Length != 3 || !float.TryParse(words[1], out x) || !float.TryParse(words[2], out y)) return false;
				Engine.Click(x, y);
				return true;
			case "key":
				if (words.Length != 2) return false;
				Engine.Key(words[1]);
				return true;
			case "hold":
				if (words.Length != 3 || !int.TryParse(words[2], out n)) return false;
				Engine.Key(words[1], n);
				return true;
			case "quit":
				UnityEngine.Application.Quit();
				return true;
		}
		return false;
	}
}

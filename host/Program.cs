using System;

/// <summary>The game's start: the host stands in for the Unity player (see README.md).</summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "PlayerPrefs.txt";
		int? seed = null;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
		}
		Host.Reset(prefs, seed);
		Host.Start();
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null)
			Host.Execute(line);
		return 0;
	}
}

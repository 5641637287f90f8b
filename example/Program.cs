using System;
using UnityEngine;

// The host: arguments are the platform, the first scene's index and debug; commands come one a line.
static class Program
{
	static void Main(string[] args)
	{
		int first = 0, index;
		foreach (string arg in args)
		{
			if (arg == "debug")
				Scenes.debug = true;
			else if (int.TryParse(arg, out index))
				first = index;
			else
				Application.platform = Enum.Parse<RuntimePlatform>(arg);
		}
		Scenes.Start(first);
		string line;
		while ((line = Console.ReadLine()) != null)
			Scenes.Run(line);
	}
}

using System;
using UnityEngine;

/// <summary>
/// The start: loads the main menu and runs typed commands, one a line, until quit.
/// Usage: dotnet run --project player [save folder]  (or set GAME_SAVE_DIR).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length > 0)
			ES2.saveFolder = args[0];
		Scenes.Register();
		Application.LoadLevel("MainState");
		Engine.Wait(0.2f);
		Console.WriteLine(Commands.Help);
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			Console.WriteLine(Commands.Execute(line));
			if (line == "quit")
				break;
		}
		if (Application.quitRequested)
			Console.WriteLine("The game quit.");
		return 0;
	}
}

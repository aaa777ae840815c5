// The start: plays the engine's part for the game in src/ and reads one command a line (see Commands).
using System;
using System.IO;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		int dataArg = Array.IndexOf(args, "--data");
		Application.persistentDataPath = dataArg >= 0 && dataArg + 1 < args.Length ? args[dataArg + 1] : Path.Combine(AppContext.BaseDirectory, "data");

		int cloudArg = Array.IndexOf(args, "--cloud");
		if (cloudArg >= 0 && cloudArg + 1 < args.Length) CloudSave.folder = args[cloudArg + 1];

		Scenes.RegisterAll();
		Host.LoadScene("levelselector");

		Commands commands = new Commands();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string answer = commands.Run(line);
			if (answer.Length > 0) Console.WriteLine(answer);
		}

		PlayerPrefs.Save();
		Console.WriteLine("saved");
	}
}

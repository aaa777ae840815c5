// The start: plays the engine's part for the game in src/ and reads one command a line (see Commands).
using System;
using System.IO;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		int data = Array.IndexOf(args, "--data");
		Application.persistentDataPath = data >= 0 && data + 1 < args.Length ? args[data + 1] : Path.Combine(AppContext.BaseDirectory, "data");

		int cloud = Array.IndexOf(args, "--cloud");
		if (cloud >= 0 && cloud + 1 < args.Length) CloudSave.folder = args[cloud + 1];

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

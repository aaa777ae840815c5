// Stand-in for the phones' cloud save (Google Play saved games on Android, iCloud on iOS): one saved string for the game, kept in a file in a folder that the host sets; a read answers on a later frame.
using System;
using System.IO;
using UnityEngine;

public static class CloudSave {
	// Set by the host, so that two phones on one account can share it; by default beside PlayerPrefs.
	public static string folder;
	static Action<string> waiting;

	static string file => Path.Combine(folder ?? Path.Combine(Application.persistentDataPath, "cloud"), "save.txt");

	static CloudSave() {
		Host.frame += answer;
		Host.resetting += () => waiting = null;
	}

	// The saved string, empty when there is none, reaches done on the next frame, as from a real cloud.
	public static void load(Action<string> done) {
		waiting += done;
	}

	public static void save(string data) {
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, data);
	}

	static void answer() {
		if (waiting == null) return;
		Action<string> done = waiting;
		waiting = null;
		done(File.Exists(file) ? File.ReadAllText(file) : string.Empty);
	}
}

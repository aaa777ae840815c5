// Stand-in for the Unity engine's Application and Debug: scenes loaded by name through the host, the save folder, and log lines on standard output.
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		// Set by the host; PlayerPrefs are saved here.
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
		public static bool isEditor => false;

		// The load happens at the end of the frame, after every object's part of it.
		public static void LoadLevel(string name) { Loop.pendingLevel = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}

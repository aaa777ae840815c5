// Each test starts from an empty engine and empty PlayerPrefs; the engine is static, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase : IDisposable {
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected Commands commands;
	// What the game logs (sounds, analytics, links), read by the tests that check them.
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	// Quitting also forgets the game's static save and push systems, as a new process would.
	static TestBase() {
		Host.resetting += () => {
			foreach (Type type in new[] { typeof(SaveDataManager), typeof(LocalPushManager) }) {
				type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			}
		};
	}

	protected TestBase() {
		Host.Reset();
		Application.persistentDataPath = data;
		Console.SetOut(log);
	}

	public void Dispose() {
		Host.Reset();
		Console.SetOut(console);
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}

	// The game as the example starts it: the map, or (a returning player) a level.
	protected void start(bool returning = true) {
		if (returning) PlayerPrefs.SetInt("start_should_redirect", 1);
		Scenes.RegisterAll();
		Host.LoadScene("levelselector");
		commands = new Commands();
	}

	// Quit (which saves) and start again on the same data.
	protected void restart(bool returning = true) {
		PlayerPrefs.Save();
		Host.Reset();
		start(returning);
	}

	protected string run(string line) {
		string answer = commands.Run(line);
		Assert.DoesNotContain("error", answer);
		return answer;
	}

	// Loads a level and brings the hero out of its entrance, waiting for the first tap.
	protected void playLevel(string scene) {
		Host.LoadScene(scene);
		Host.RunFrames(2);
		run("untouch entrance");
		run("tap");
	}

	// Jumps and lands, count times.
	protected void jump(int count) {
		for (int i = 0; i < count; i++) {
			run("tap");
			run("touch platform");
		}
	}

	protected static T open<T>() where T : Overlay {
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(o => o.isOpen());
	}
}

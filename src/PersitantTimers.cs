using System;
using UnityEngine;

/// <summary>
/// Timers that run on while the game is closed: the start time is kept in PlayerPrefs.
/// </summary>
public static class PersitantTimers {
	private const string SAVE_PREFIX = "timer_";

	// passedSeconds starts the counter that far back, so a remainder already waited is kept.
	public static void resetCounter (string key, long passedSeconds = 0) {
		PlayerPrefs.SetString(SAVE_PREFIX + key, (now() - passedSeconds).ToString());
		PlayerPrefs.Save();
	}

	public static long getPassedSeconds (string key) {
		// A key never reset parses as 0, the epoch, so its time has long passed.
		long start;
		long.TryParse(PlayerPrefs.GetString(SAVE_PREFIX + key), out start);
		return now() - start;
	}

	private static long now () {
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}

using UnityEngine;

/// <summary>
/// Tells whether the app is in the background, as the engine reports it.
/// </summary>
public class Pause : Manager<Pause> {
	public delegate void PauseEvent ();

	public event PauseEvent onPause;
	public event PauseEvent onResume;

	private bool _isPaused;

	public bool IsPaused () {
		return _isPaused;
	}

	public void OnApplicationPause (bool paused) {
		_isPaused = paused;
		var handlers = paused ? onPause : onResume;
		if (handlers != null) {
			handlers();
		}
	}
}

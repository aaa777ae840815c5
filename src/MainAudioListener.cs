/*
 * Applies the saved global listener volume on Awake and saves every later change.
 */
using UnityEngine;

public class MainAudioListener : MonoBehaviour {

	public static MainAudioListener script;

	public void Awake () {
		script = this;
		SetVolume (GetVolume());
	}

	public void SetVolume (float value) {
		AudioListener.volume = value;

		PlayerPrefs.SetFloat ("main_volume", value);
		PlayerPrefs.SetInt ("main_volume_was_set", 1);
	}

	public float GetVolume () {
		// The flag tells an unsaved volume, which falls back to 1, apart from a saved 0.
		return PlayerPrefs.GetInt ("main_volume_was_set") == 1 ? PlayerPrefs.GetFloat ("main_volume") : 1.0f;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name from its clips through the AudioSource beside it.
/// </summary>
public class SoundEffects : Manager<SoundEffects> {
	public List<AudioClip> clips = new List<AudioClip>();

	private AudioSource _source;

	public override void Awake () {
		base.Awake();
		_source = GetComponent<AudioSource>();
	}

	/// <summary>
	/// A volume below 0 plays at full volume. With overlap the sound plays over what sounds,
	/// otherwise it takes the source's place. The source plays at its own pitch.
	/// </summary>
	public void play (string soundName, float volume = -1f, bool overlap = false, float pitch = 1f) {
		var clip = clips.Find(c => c.name == soundName);
		if (clip == null) {
			Debug.LogWarning("[SoundEffects] no sound named " + soundName);
			return;
		}

		if (overlap) {
			_source.PlayOneShot(clip, volume < 0 ? 1f : volume);
			return;
		}

		_source.clip = clip;
		_source.volume = volume < 0 ? 1f : volume;
		_source.Play();
	}
}

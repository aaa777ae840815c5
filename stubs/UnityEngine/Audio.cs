// Stand-in for the Unity engine's audio: nothing sounds; playing a clip logs its name.
namespace UnityEngine {
	public class AudioClip : Object { }

	public class AudioListener : Behaviour {
		public static float volume = 1;

		static AudioListener() { Host.resetting += () => volume = 1; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;

		public void Play() { Debug.Log("Sound: " + clip.name); }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Debug.Log("Sound: " + clip.name); }
	}
}

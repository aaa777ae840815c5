// Stand-in for the Unity engine's Animator and ParticleSystem: they keep what they are told, nothing animates or is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		public float speed = 1;
		// Not copied by Instantiate: a copy starts with none set.
		[System.NonSerialized] Dictionary<string, object> _parameters = new Dictionary<string, object>();

		// A trigger stays set, as no state machine consumes it.
		public void SetTrigger(string name) { _parameters[name] = true; }
		public void SetBool(string name, bool value) { _parameters[name] = value; }
		public void SetFloat(string name, float value) { _parameters[name] = value; }
	}

	public class ParticleSystem : Component {
		public float playbackSpeed = 1;
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		// Every particle emitted so far; none of them dies.
		public int particleCount { get; private set; }

		public void Emit(int count) { particleCount += count; }
		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color color) { particleCount++; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}

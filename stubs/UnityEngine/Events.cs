// Stand-in for the Unity engine's UnityEvent and UnityAction: runtime listeners only.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		List<UnityAction> _calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { _calls.Add(call); }
		public void RemoveListener(UnityAction call) { _calls.Remove(call); }
		public void RemoveAllListeners() { _calls.Clear(); }
		// On a copy, so a listener may remove itself.
		public void Invoke() { foreach (UnityAction call in _calls.ToArray()) call(); }
	}

	public class UnityEvent<T0> {
		List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
		List<UnityAction> _voidCalls = new List<UnityAction>();

		public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
		// For the host: a method with no argument, as a scene file wires one to this event.
		public void AddListener(UnityAction call) { _voidCalls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }
		public void RemoveAllListeners() { _calls.Clear(); }
		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in _calls.ToArray()) call(arg0);
			foreach (UnityAction call in _voidCalls.ToArray()) call();
		}
	}
}

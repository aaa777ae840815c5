// Stand-in for the Unity engine's Component and Behaviour: parts of a GameObject that reach their object and its other parts.
using System;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject gameObjectValue;
		[NonSerialized] internal bool awoken, started;

		public GameObject gameObject => gameObjectValue;
		public Transform transform => gameObjectValue.transform;

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		bool _enabled = true;

		/// <summary>
		/// Only the flag is stored; Unity also sends OnEnable or OnDisable when this changes on an
		/// active object.
		/// </summary>
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
	}
}

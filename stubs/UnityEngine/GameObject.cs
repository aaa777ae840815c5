// Stand-in for the Unity engine's GameObject: a named, tagged object with components and an active state.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity, SetActive sends no OnEnable or OnDisable to the object's scripts. FindWithTag
	/// and FindGameObjectsWithTag accept any tag string, giving null or an empty array for one
	/// never defined, where Unity throws for a tag missing from its tag manager.
	/// </summary>
	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfValue = true, kept, prefab;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			prefab = Loop.makingPrefab > 0;
			if (!prefab) Loop.objects.Add(this);
			attach(new Transform());
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => activeSelfValue && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (value == activeSelfValue) return;
			activeSelfValue = value;
			// Unity stops an object's coroutines when it goes inactive, and wakes what had not woken when it comes up.
			if (!value) Loop.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
			else Loop.wake();
		}

		internal void attach(Component c) {
			c.gameObjectValue = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
			if (typeof(Transform).IsAssignableFrom(type)) return transform.GetType() == type ? transform : Transform.replace(transform, (Transform)Activator.CreateInstance(type));
			var c = (Component)Activator.CreateInstance(type, true);
			attach(c);
			Loop.wake();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var found = new List<T>();
			collect(transform, includeInactive, found);
			return found.ToArray();
		}
		static void collect<T>(Transform t, bool includeInactive, List<T> found) {
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (c is T x) found.Add(x);
			foreach (Transform child in t.children) collect(child, includeInactive, found);
		}
		public T GetComponentInParent<T>() {
			for (Transform t = transform; !(t is null); t = t.parent)
				if (t.gameObject.activeInHierarchy) foreach (Component c in t.gameObject.components) if (c is T x) return x;
			return default;
		}

		// Only active objects are found, as in Unity; a name with slashes is a path from a root.
		public static GameObject Find(string name) {
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject g in Loop.objects) {
				if (g.name != path[0] || !g.activeInHierarchy || (!(g.transform.parent is null) && name.StartsWith("/"))) continue;
				Transform t = path.Length > 1 ? g.transform.Find(string.Join("/", path, 1, path.Length - 1)) : g.transform;
				if (!(t is null) && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return Loop.objects.Find(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Loop.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}
}

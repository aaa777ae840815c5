// Stand-in for the Unity engine's Object: names, Destroy, Instantiate, DontDestroyOnLoad, finding, and the null check of a destroyed object.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		[NonSerialized] string _name = "";
		// Set when the engine has really destroyed it (at the end of the frame); it then compares equal to null.
		[NonSerialized] internal bool destroyed;

		public string name {
			get { return this is Component c ? c.gameObject._name : _name; }
			set { if (this is Component c) c.gameObject._name = value; else _name = value; }
		}

		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (o as Object); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives the bare name, while Unity's ToString adds the type in brackets, as in "Player
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float delay) {
			if (obj is null) return;
			Loop.destroyAt.Add((obj, Loop.now + delay));
		}

		public static void DontDestroyOnLoad(Object obj) {
			(obj is Component c ? c.gameObject : (GameObject)obj).kept = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return Clone.copy(original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// Only the components of active objects are searched, while Unity also finds other kinds,
		/// such as active GameObjects for typeof(GameObject).
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (GameObject g in Loop.objects)
				if (g.activeInHierarchy) foreach (Component c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static ScriptableObject CreateInstance(string className) { return CreateInstance(Loop.findType(className)); }
	}
}

// Part of the Unity engine stand-in: Instantiate's copy of a GameObject tree with its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	/// <summary>
	/// Instantiate's copy differs from Unity's in two ways. Listeners added to an event at run time
	/// are copied and retargeted, whereas Unity copies only the calls set in the inspector. A
	/// public field holding an instance of a game class without [Serializable] is shared with the
	/// original, whereas Unity does not serialize such a field, so the copy keeps its own initial
	/// value.
	/// </summary>
	static class Clone {
		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		// Copies the tree of the original's object; references into that tree point at the copies, others stay shared.
		internal static T copy<T>(T original) where T : Object {
			GameObject src = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			Loop.building++;
			try {
				GameObject root = copyTree(src.transform, null, map).gameObject;
				root.name = src.name + "(Clone)";
				foreach (var pair in map)
					if (pair.Key is Component c) copyFields(c, pair.Value, map);
			} finally {
				Loop.building--;
			}
			Loop.wake();
			return (T)map[original];
		}

		static Transform copyTree(Transform t, Transform parent, Dictionary<Object, Object> map) {
			GameObject g = t.gameObject, c = new GameObject(g.name);
			c.tag = g.tag; c.activeSelfValue = g.activeSelfValue;
			map[g] = c;
			foreach (Component comp in g.components) {
				Component copy = comp is Transform ? c.AddComponent(comp.GetType()) : (Component)Activator.CreateInstance(comp.GetType(), true);
				if (!(comp is Transform)) c.attach(copy);
				map[comp] = copy;
			}
			Transform ct = c.transform;
			ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
			ct.parentValue = parent;
			parent?.children.Add(ct);
			foreach (Transform child in t.children) copyTree(child, ct, map);
			return ct;
		}

		// Unity's serialized fields: public or [SerializeField]; a stand-in's own state is copied whole.
		static List<FieldInfo> fields(Type type) {
			if (fieldCache.TryGetValue(type, out var list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool own = t.Assembly == typeof(Object).Assembly;
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (own || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
				}
			return fieldCache[type] = list;
		}

		static void copyFields(object from, object to, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in fields(from.GetType())) f.SetValue(to, value(f.GetValue(from), map));
		}

		static object value(object v, Dictionary<Object, Object> map) {
			switch (v) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object c) ? c : o;
				case Delegate d: return rebind(d, map);
				case string _: return v;
				case ValueType _: return v;
				case Array a: {
					Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) n.SetValue(value(a.GetValue(i), map), i);
					return n;
				}
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var n = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v) n.Add(value(e, map));
				return n;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly) {
				object n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				copyFields(v, n, map);
				return n;
			}
			return v;
		}

		// A listener set on a prefab's button calls the copy's component, as Unity's persistent calls do.
		static Delegate rebind(Delegate d, Dictionary<Object, Object> map) {
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
				result = Delegate.Combine(result, part.Target is Object o && map.TryGetValue(o, out Object c)
					? Delegate.CreateDelegate(part.GetType(), c, part.Method) : part);
			return result;
		}
	}
}

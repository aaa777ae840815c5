// Part of the Unity engine stand-in: the frame loop that wakes, starts, updates and destroys, with coroutines and timed calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	static class Loop {
		internal class Call { internal MonoBehaviour owner; internal string method; internal double due; internal float rate; internal int frame; }

		internal const double step60 = 1.0 / 60;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<(Object obj, double due)> destroyAt = new List<(Object, double)>();
		internal static double now, levelStart;
		internal static int frames, building, makingPrefab;
		internal static string pendingLevel;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Any method of that name on the type or its bases, private ones too.
		internal static MethodInfo method(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && (m == null || x.GetParameters().Length < m.GetParameters().Length)) m = x;
			return methods[(type, name)] = m;
		}

		// By full name (the game's classes have no namespace) in any loaded assembly.
		internal static Type findType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name);
				if (t != null) return t;
			}
			return null;
		}

		// Calls a message if the component declares it; an exception is logged and the loop goes on, as in Unity.
		internal static void send(Component c, string message, params object[] args) {
			MethodInfo m = method(c.GetType(), message);
			if (m == null) return;
			guard(() => {
				if (m.Invoke(c, m.GetParameters().Length == 0 ? null : args) is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
			});
		}

		internal static void guard(Action action) {
			try {
				action();
			} catch (Exception e) {
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				string trace = e.StackTrace?.Split('\n')[0].Trim();
				Debug.LogError(e.GetType().Name + ": " + e.Message + " " + trace);
			}
		}

		static bool live(Component c) {
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		static List<Component> all() {
			var list = new List<Component>();
			foreach (GameObject g in objects.ToArray()) list.AddRange(g.components);
			return list;
		}

		// To every live, started component (Start itself for the ones not started yet).
		internal static void broadcast(string message, params object[] args) {
			foreach (Component c in all()) if (c.started && live(c)) send(c, message, args);
		}

		// Awake for every component of an active object that has not woken, unless a build is still running.
		internal static void wake() {
			if (building > 0) return;
			for (int i = 0; i < objects.Count; i++) {
				GameObject g = objects[i];
				if (!g.activeInHierarchy) continue;
				for (int j = 0; j < g.components.Count; j++) {
					Component c = g.components[j];
					if (c.awoken || c.destroyed) continue;
					c.awoken = true;
					send(c, "Awake");
				}
			}
		}

		internal static void build(Action build) {
			building++;
			try {
				build();
			} finally {
				building--;
			}
			wake();
		}

		// Steps a coroutine; false when it has ended.
		internal static bool step(Coroutine co) {
			bool more = false;
			guard(() => more = co.routine.MoveNext());
			if (!more) return false;
			co.frame = frames;
			co.until = co.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
			return true;
		}

		internal static void frame() {
			frames++;
			now += step60;
			for (bool any = true; any;) {
				any = false;
				foreach (Component c in all())
					if (c.awoken && !c.started && live(c)) { c.started = any = true; send(c, "Start"); }
			}
			broadcast("FixedUpdate");
			broadcast("Update");
			foreach (Coroutine co in routines.ToArray())
				if (routines.Contains(co) && frames > co.frame && now >= co.until - 1e-6) {
					if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy || !step(co)) routines.Remove(co);
				}
			foreach (Call call in invokes.ToArray()) {
				if (!invokes.Contains(call) || frames <= call.frame || now < call.due - 1e-6) continue;
				if (call.rate < 0 || call.owner.destroyed) invokes.Remove(call);
				else call.due += call.rate;
				if (call.owner.destroyed) continue;
				MethodInfo m = method(call.owner.GetType(), call.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
				else guard(() => m.Invoke(call.owner, null));
			}
			Host.raiseFrame();
			broadcast("LateUpdate");
			endFrame();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Host.LoadScene(level);
			}
		}

		// Destroys what is due: OnDestroy to each component that woke, then the object is gone (children with it).
		internal static void endFrame() {
			while (true) {
				var due = destroyAt.FindAll(d => d.due <= now + 1e-6);
				if (due.Count == 0) return;
				destroyAt.RemoveAll(d => due.Contains(d));
				foreach (var d in due) destroyNow(d.obj);
			}
		}

		internal static void destroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray()) destroyNow(child.gameObject);
				foreach (Component c in g.components.ToArray()) if (!(c is Transform)) destroyNow(c);
				g.transform.parentValue?.children.Remove(g.transform);
				g.transform.destroyed = true;
				objects.Remove(g);
			} else if (o is Component c) {
				if (c.awoken) send(c, "OnDestroy");
				c.gameObject.components.Remove(c);
				routines.RemoveAll(r => r.owner == (object)c);
				invokes.RemoveAll(r => r.owner == (object)c);
			}
			o.destroyed = true;
		}
	}
}

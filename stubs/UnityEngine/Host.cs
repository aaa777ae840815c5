// Part of the Unity engine stand-in: what the engine's host does (scenes, prefabs, frames, contacts, the mouse, pausing), for the example and the tests.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Reset sends OnDestroy to each script that woke but, unlike Unity's quit, no
	/// OnApplicationQuit or OnDisable before it. LoadScene passes OnLevelWasLoaded the scene's
	/// place in registration order, where Unity passes its index in the build settings.
	/// </summary>
	public static class Host {
		public static event Action frame;
		public static event Action resetting;
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static void raiseFrame() {
			if (frame != null) foreach (Action a in frame.GetInvocationList()) Loop.guard(a);
		}

		// Unity's quit: every object gets its OnDestroy; then the stand-ins forget their state.
		public static void Reset() {
			foreach (GameObject g in Loop.objects.ToArray()) if (g.transform.parent is null) Loop.destroyNow(g);
			Loop.objects.Clear(); Loop.routines.Clear(); Loop.invokes.Clear(); Loop.destroyAt.Clear();
			Loop.now = Loop.levelStart = 0;
			Loop.frames = Loop.building = Loop.makingPrefab = 0;
			Loop.pendingLevel = null;
			Application.loadedLevelName = "";
			sceneNames.Clear(); scenes.Clear();
			Resources.loaded.Clear();
			PlayerPrefs.forget();
			Input.held = false; Input.downFrame = -1;
			resetting?.Invoke();
		}

		public static void RegisterScene(string name, Action build) {
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		public static void LoadScene(string name) {
			if (!scenes.TryGetValue(name, out Action build)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			Loop.endFrame();
			foreach (GameObject g in Loop.objects.ToArray())
				if (g.transform.parent is null && !g.kept) Loop.destroyNow(g);
			Application.loadedLevelName = name;
			Loop.levelStart = Loop.now;
			Loop.build(build);
			int index = sceneNames.IndexOf(name);
			foreach (GameObject g in Loop.objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b && b.isActiveAndEnabled && !b.destroyed) Loop.send(b, "OnLevelWasLoaded", index);
		}

		public static void Build(Action build) { Loop.build(build); }

		public static GameObject MakePrefab(Func<GameObject> build) {
			Loop.makingPrefab++;
			try {
				return build();
			} finally {
				Loop.makingPrefab--;
			}
		}

		public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) Loop.frame(); }
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds * 60)); }

		public static void Contact(GameObject a, GameObject b, bool begin) {
			Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
			if ((ca && ca.isTrigger) || (cb && cb.isTrigger)) {
				string message = begin ? "OnTriggerEnter2D" : "OnTriggerExit2D";
				sendAll(a, message, cb);
				sendAll(b, message, ca);
			} else {
				string message = begin ? "OnCollisionEnter2D" : "OnCollisionExit2D";
				sendAll(a, message, new Collision2D { gameObject = b, collider = cb, otherCollider = ca });
				sendAll(b, message, new Collision2D { gameObject = a, collider = ca, otherCollider = cb });
			}
		}

		static void sendAll(GameObject g, string message, object arg) {
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (!(c is Behaviour x) || x.enabled) Loop.send(c, message, arg);
		}

		public static void MouseDown(Vector3 position) {
			Input.mousePosition = position;
			Input.held = true;
			Input.downFrame = Loop.frames + 1;
		}

		public static void MouseUp() {
			Input.held = false;
		}

		public static void SetPaused(bool paused) {
			foreach (GameObject g in Loop.objects.ToArray()) sendAll(g, "OnApplicationPause", paused);
		}
	}
}

// Stand-in for the DOTween library's entry point: keeps the running tweens and steps them on each engine frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { InQuad, OutQuad, InOutSine, OutCirc, InBack, OutBack, OutElastic }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { LocalAxisAdd }

	public static class DOTween {
		internal static List<Tweener> tweens = new List<Tweener>();

		static DOTween() {
			Host.frame += () => {
				// A copy, as OnComplete may start new tweens.
				foreach (Tweener t in tweens.ToArray()) if (!t.killed) t.step(Time.deltaTime);
				tweens.RemoveAll(t => t.killed);
			};
			Host.resetting += tweens.Clear;
		}

		public static Tweener To(Func<float> get, Action<float> set, float end, float duration) {
			return make(null, get, set, end, duration, (a, b, p) => a + (b - a) * p);
		}

		public static Tweener To(Func<Color> get, Action<Color> set, Color end, float duration) {
			return make(null, get, set, end, duration, lerp);
		}

		// Tweens made by To have no target until SetTarget, so as in the library a value passed here matches none of them.
		public static void Kill(object target, bool complete = false) {
			foreach (Tweener t in tweens.ToArray()) if (Equals(t.target, target)) t.Kill(complete);
		}

		// The start value is read when the tween starts (after its delay), as the library does.
		internal static Tweener make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp) {
			return new Tweener(target, duration, () => { T from = get(); return p => set(lerp(from, end, p)); });
		}

		internal static Color lerp(Color a, Color b, float p) {
			return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
		}
	}
}

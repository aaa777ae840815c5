// Stand-in for DOTween's shortcut extensions: each tweens a member of the object it is called on, which is also its Kill target.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	public static class ShortcutExtensions {
		public static Tweener DOFade(this Graphic g, float end, float duration) {
			return DOTween.make(g, () => g.color.a, a => { Color c = g.color; c.a = a; g.color = c; }, end, duration, lerp);
		}

		public static Tweener DOFade(this AudioSource s, float end, float duration) {
			return DOTween.make(s, () => s.volume, v => s.volume = v, end, duration, lerp);
		}

		public static Tweener DOColor(this Material m, Color end, float duration) {
			return DOTween.make(m, () => m.color, c => m.color = c, end, duration, DOTween.lerp);
		}

		public static Tweener DOScale(this Transform t, float end, float duration) {
			return DOTween.make(t, () => t.localScale, v => t.localScale = v, new Vector3(end, end, end), duration, lerp);
		}

		public static Tweener DOScaleY(this Transform t, float end, float duration) {
			return DOTween.make(t, () => t.localScale.y, y => { Vector3 v = t.localScale; v.y = y; t.localScale = v; }, end, duration, lerp);
		}

		// RotateMode.LocalAxisAdd (the only mode used): the angles are added around the object's own axes.
		public static Tweener DORotate(this Transform t, Vector3 by, float duration, RotateMode mode) {
			return new Tweener(t, duration, () => { Quaternion from = t.rotation; return p => t.rotation = from * Quaternion.Euler(by * p); });
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 by, float duration, RotateMode mode) {
			return new Tweener(t, duration, () => { Quaternion from = t.localRotation; return p => t.localRotation = from * Quaternion.Euler(by * p); });
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) {
			return DOTween.make(t, () => t.localPosition, v => t.localPosition = v, end, duration, lerp);
		}

		public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float duration) {
			return DOTween.make(t, () => t.anchoredPosition, v => t.anchoredPosition = v, end, duration, (a, b, p) => a + (b - a) * p);
		}

		// snapping is only ever false here.
		public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity, bool snapping) {
			return new Tweener(t, duration, () => { Vector3 from = t.localPosition; return p => t.localPosition = from + punch * shake(p, vibrato, elasticity); });
		}

		public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity) {
			return new Tweener(t, duration, () => { Quaternion from = t.localRotation; return p => t.localRotation = from * Quaternion.Euler(punch * shake(p, vibrato, elasticity)); });
		}

		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity) {
			return new Tweener(t, duration, () => { Vector3 from = t.localScale; return p => t.localScale = from + punch * shake(p, vibrato, elasticity); });
		}

		/// <summary>
		/// The library's DOKill returns the number of tweens it killed and lets complete default to
		/// false; this stub returns nothing and needs complete to be given.
		/// </summary>
		public static void DOKill(this Component c, bool complete) {
			DOTween.Kill(c, complete);
		}

		// vibrato half-swings shrinking to 0 at the end; the swings back are scaled by elasticity.
		static float shake(float p, int vibrato, float elasticity) {
			float s = System.MathF.Sin(p * vibrato * System.MathF.PI) * (1 - p);
			return s < 0 ? s * elasticity : s;
		}

		static float lerp(float a, float b, float p) { return a + (b - a) * p; }
		static Vector3 lerp(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }
	}
}

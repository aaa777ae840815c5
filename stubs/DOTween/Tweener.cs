// Stand-in for DOTween's Tweener: one value moved over a duration with an ease, delay and loops.
using System;
using UnityEngine;

namespace DG.Tweening {
	/// <summary>
	/// Only six eases have their own formula here: any other Ease value is evaluated as OutElastic,
	/// whereas DOTween gives each ease, Linear among them, its own curve.
	/// </summary>
	public class Tweener {
		internal object target;
		internal bool killed;
		float duration, delay, overshoot = 1.70158f;
		double time; // double, so that 60 frames of 1/60 s make a full second
		int loops = 1;
		LoopType loopType;
		Ease ease = Ease.OutQuad; // the library's default
		AnimationCurve curve;
		Action onComplete;
		Func<Action<float>> start;
		Action<float> apply;

		internal Tweener(object target, float duration, Func<Action<float>> start) {
			this.target = target;
			this.duration = duration;
			this.start = start;
			DOTween.tweens.Add(this);
		}

		public Tweener SetEase(Ease ease) { this.ease = ease; curve = null; return this; }
		public Tweener SetEase(Ease ease, float overshoot) { this.overshoot = overshoot; return SetEase(ease); }
		public Tweener SetEase(AnimationCurve curve) { this.curve = curve; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
		public Tweener OnComplete(Action action) { onComplete = action; return this; }
		public Tweener SetTarget(object target) { this.target = target; return this; }

		public void Kill(bool complete = false) {
			if (complete && !killed) finish();
			killed = true;
		}

		internal void step(float dt) {
			// A tween on a destroyed object stops.
			if (target is UnityEngine.Object o && o == null) { killed = true; return; }
			time += dt;
			if (time < delay) return;
			if (apply == null) apply = start();
			float t = (float)(time - delay);
			if (loops >= 0 && t >= duration * loops) { finish(); return; }
			int loop = (int)(t / duration);
			set(loop, t / duration - loop);
		}

		void finish() {
			killed = true;
			if (apply == null) apply = start();
			set(Math.Max(loops, 1) - 1, 1);
			onComplete?.Invoke();
		}

		// Odd loops of a Yoyo run backwards.
		void set(int loop, float p) {
			apply(evaluate(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p));
		}

		float evaluate(float x) {
			if (curve != null) return curve.Evaluate(x);
			float s = overshoot, y = x - 1;
			switch (ease) {
				case Ease.InQuad: return x * x;
				case Ease.OutQuad: return 1 - y * y;
				case Ease.InOutSine: return (1 - MathF.Cos(MathF.PI * x)) / 2;
				case Ease.OutCirc: return MathF.Sqrt(1 - y * y);
				case Ease.InBack: return x * x * ((s + 1) * x - s);
				case Ease.OutBack: return 1 + y * y * ((s + 1) * y + s);
				default: return x <= 0 || x >= 1 ? x : MathF.Pow(2, -10 * x) * MathF.Sin((10 * x - 0.75f) * 2 * MathF.PI / 3) + 1; // OutElastic
			}
		}
	}
}

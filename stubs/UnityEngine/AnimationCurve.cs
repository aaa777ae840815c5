// Stand-in for the Unity engine's AnimationCurve and Keyframe: keys evaluated as cubic Hermite segments.
using System;

namespace UnityEngine {
	public struct Keyframe {
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
	}

	public class AnimationCurve {
		Keyframe[] _keys;

		// Keys are kept sorted by time, so EaseInOut(1, 1, 0, 0) is the same curve as EaseInOut(0, 0, 1, 1).
		public AnimationCurve(params Keyframe[] keys) {
			_keys = (Keyframe[])keys.Clone();
			Array.Sort(_keys, (p, q) => p.time.CompareTo(q.time));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		// Clamped outside the first and last key.
		public float Evaluate(float time) {
			if (_keys.Length == 0) return 0;
			if (time <= _keys[0].time) return _keys[0].value;
			for (int i = 1; i < _keys.Length; i++) {
				Keyframe k0 = _keys[i - 1], k1 = _keys[i];
				if (time > k1.time) continue;
				float d = k1.time - k0.time, s = (time - k0.time) / d, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * k0.outTangent * d
					+ (-2 * s3 + 3 * s2) * k1.value + (s3 - s2) * k1.inTangent * d;
			}
			return _keys[_keys.Length - 1].value;
		}
	}
}

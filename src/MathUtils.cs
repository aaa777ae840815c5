using UnityEngine;

public static class MathUtils {
	/// <summary>
	/// A vector of that length pointing at the angle, e.g. 90 degrees points up.
	/// </summary>
	public static Vector2 getForceFromAngle(float degrees, float magnitude) {
		float radians = degrees * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(radians) * magnitude, Mathf.Sin(radians) * magnitude);
	}

	public static float limitTo(float value, float min, float max) {
		return Mathf.Min(Mathf.Max(value, min), max);
	}

	public static int limitIntToMax(int value, int max) {
		return value > max ? max : value;
	}
}

using UnityEngine;

/// <summary>
/// Scales per-frame forces so that slow frames move as far as 60 frames a second would.
/// </summary>
public class PerformanceDetect : Manager<PerformanceDetect> {
	private float _averageDeltaTime = 1f / 60f;

	public void Update () {
		// A running average, so that one slow frame does not jerk what it scales.
		_averageDeltaTime = Mathf.Lerp(_averageDeltaTime, Time.deltaTime, 0.1f);
	}

	public float getForceCorrection () {
		return Mathf.Max(1f, _averageDeltaTime * 60f);
	}
}

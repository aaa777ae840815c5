using UnityEngine;

/// <summary>
/// A point along the hero's body line: its lower and upper edge, facing (1 right, -1 left) and angle.
/// </summary>
public class SpinePointInfo {
	public Vector2 botPos;
	public Vector2 topPos;
	public int flipped;
	public float angleDegrees;
}

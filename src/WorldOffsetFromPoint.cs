using UnityEngine;

/// <summary>
/// Keeps an unparented object at its point plus offset, e.g. a horn light that flickers around the
/// horn tip.
/// </summary>
public class WorldOffsetFromPoint : MonoBehaviour {
	public Transform point;
	public Vector3 offset;

	public void LateUpdate() {
		transform.position = point.position + offset;
	}
}

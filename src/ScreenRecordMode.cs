using UnityEngine;

/// <summary>
/// Placed in a scene to record the game without its HUD.
/// </summary>
public class ScreenRecordMode : MonoBehaviour {
	public static bool IsOne() {
		return FindObjectOfType<ScreenRecordMode>() != null;
	}
}

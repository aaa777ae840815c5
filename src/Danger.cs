using UnityEngine;

/// <summary>
/// Kills the hero on contact; the type picks the death animation and the dead dialog's text.
/// </summary>
public class Danger : MonoBehaviour {
	public enum TYPES {
		SPIKES,
		LASER,
		BOUNDS
	}

	public TYPES type = TYPES.SPIKES;
}

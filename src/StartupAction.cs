using UnityEngine;

/// <summary>
/// Runs its action once, when the object starts.
/// </summary>
public abstract class StartupAction : MonoBehaviour {
	public void Start() {
		run();
	}

	public abstract void run();
}

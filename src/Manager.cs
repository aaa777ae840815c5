using UnityEngine;

/// <summary>
/// Base of the singletons reached as X.script; the instance awake last is the one reached.
/// </summary>
public class Manager<T> : MonoBehaviour where T : Manager<T> {
	public static T script;

	public virtual void Awake () {
		script = (T)this;
	}
}

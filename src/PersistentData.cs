/*
 * Base component for objects that can be saved; getCollection loads a ScriptableObject from
 * Resources under "PersistentData/" by class name, or returns null.
 */
using UnityEngine;

public class PersistentData : MonoBehaviour {
	[HideInInspector]
	public string sceneName;
	public string id;

	public virtual void onBeforeSave () {
		
	}
	
	public static ScriptableObject getCollection (string className) {
		return Resources.Load("PersistentData/" + className) as ScriptableObject;
	}
}

using UnityEngine;

public static class TransformExtensions {
	/// <summary>
	/// The first descendant with that name, depth first, or null.
	/// </summary>
	public static Transform FindRecursive(this Transform parent, string name) {
		foreach(Transform child in parent) {
			if(child.name == name) {
				return child;
			}

			Transform found = child.FindRecursive(name);
			if(found != null) {
				return found;
			}
		}

		return null;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remembers the materials of renderers so that a temporary material (a mask) can be taken off again.
/// </summary>
public static class MaterialUtils {
	private static Dictionary<Renderer, Material> _saved = new Dictionary<Renderer, Material>();

	public static void saveMaterialRecursively(Transform t) {
		foreach(Renderer r in t.GetComponentsInChildren<Renderer>()) {
			// Saving twice would keep the mask's material instead of the original.
			if(!_saved.ContainsKey(r)) {
				_saved.Add(r, r.sharedMaterial);
			}
		}
	}

	public static void resetMaterialRecursively(Transform t) {
		foreach(Renderer r in t.GetComponentsInChildren<Renderer>()) {
			Material original;
			if(_saved.TryGetValue(r, out original)) {
				r.sharedMaterial = original;
				_saved.Remove(r);
			}
		}
	}
}

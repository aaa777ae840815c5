using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the dialogs from their prefabs and opens each above the ones already open.
/// </summary>
public class OverlayManager : Manager<OverlayManager> {
	public List<Overlay> prefabs = new List<Overlay>();
	public int baseSortingOrder = 100;
	// Sorting orders each dialog takes for its layers.
	public int sortingStep = 10;

	private List<Overlay> _open = new List<Overlay>();

	public T GetOverlay<T> () where T : Overlay {
		return Instantiate(prefabs.Find(prefab => prefab.GetType() == typeof(T))) as T;
	}

	public void AddOverlay (Overlay overlay, bool closeOthers = false) {
		if (closeOthers) {
			foreach (var other in _open.ToArray()) {
				other.close();
			}
		}

		overlay.SetSorting(baseSortingOrder + _open.Count * sortingStep);
		_open.Add(overlay);
		// A dialog is destroyed once closed, or with its scene when its close loads another.
		overlay.onDestroy += forget;
		overlay.open();
	}

	private void forget (UIComponent overlay) {
		_open.Remove(overlay as Overlay);
	}
}

using UnityEngine;

/// <summary>
/// Keeps the sorting order a renderer starts with, so a dialog can lift it by its own order.
/// </summary>
public class LayerSortingOrder : MonoBehaviour {
	[HideInInspector]
	public int startupSortingOrder;

	private Renderer _renderer;

	void Awake() {
		_renderer = GetComponent<Renderer>();
		startupSortingOrder = _renderer.sortingOrder;
	}

	public void setSortingOrder(int order) {
		_renderer.sortingOrder = order;
	}
}

/*
 * Sets this object's LayerSortingOrder relative to the canvas found on it or its parents, when
 * PlaceInFrontOfCanvas is called.
 */
using UnityEngine;

[RequireComponent(typeof(LayerSortingOrder))]
public class PutInFrontOfCanvas : MonoBehaviour {

    private LayerSortingOrder _layerSortingOrder;

    public virtual void PlaceInFrontOfCanvas() {
        _layerSortingOrder = GetComponent<LayerSortingOrder>();
        Canvas canvas = GetComponentInParent<Canvas>();
        // A canvas at sorting order 5 gives this object 6.
        _layerSortingOrder.setSortingOrder(canvas.sortingOrder + 1);
    }
}

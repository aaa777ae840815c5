/*
 * Overrides the base placement to give this object's LayerSortingOrder the order one below the
 * canvas found on it or its parents.
 */
using UnityEngine;

public class PutBehindCanvas : PutInFrontOfCanvas {
    private LayerSortingOrder _layerSortingOrder;

    public override void PlaceInFrontOfCanvas() {
        _layerSortingOrder = GetComponent<LayerSortingOrder>();
        Canvas canvas = GetComponentInParent<Canvas>();
        _layerSortingOrder.setSortingOrder(canvas.sortingOrder - 1);
    }
}

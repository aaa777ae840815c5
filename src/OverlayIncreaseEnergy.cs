/*
 * Declares an overlay type that adds nothing to its OverlayBox base.
 */
using UnityEngine;

public class OverlayIncreaseEnergy : OverlayBox {
}

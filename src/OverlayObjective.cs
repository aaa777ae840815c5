/*
 * An alert overlay that adds nothing to OverlayAlert; UIBasicStats fills in its text.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class OverlayObjective : OverlayAlert
{
	
}

/*
 * An overlay that adds nothing to Overlay and is used as a loading screen.
 */
using UnityEngine;

public class OverlayLoading : Overlay
{
	
}

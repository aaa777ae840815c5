using UnityEngine;

/// <summary>
/// The transition layer that a dialog drives: it covers the screen as the dialog opens and reveals
/// it as the dialog closes.
/// </summary>
public class ScreenTransition : TransitionLayer {
	public void goIn(float time) {
		cover(time);
	}

	public void goOut(float time) {
		reveal(time);
	}

	public void SetSortingOrder(int order) {
		GetComponent<SpriteRenderer>().sortingOrder = order;
	}
}

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A button that must be held: while held it counts the seconds left through countEvent, and
/// after holdTime seconds it raises holdClick. Letting go early cancels.
/// </summary>
public class ButtonHold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public int holdTime = 5;

	public UnityEvent holdClick = new UnityEvent();
	public UnityEvent<int> countEvent = new UnityEvent<int>();
	public UnityEvent mouseDown = new UnityEvent();
	public UnityEvent mouseUp = new UnityEvent();

	private bool _holding;
	private float _heldTime;
	private int _secondsLeft;

	public void OnPointerDown(PointerEventData eventData) {
		_holding = true;
		_heldTime = 0;
		_secondsLeft = holdTime;
		mouseDown.Invoke();
		countEvent.Invoke(_secondsLeft);
	}

	public void OnPointerUp(PointerEventData eventData) {
		_holding = false;
		mouseUp.Invoke();
	}

	void Update() {
		if (!_holding) return;
		_heldTime += Time.deltaTime;
		int left = holdTime - Mathf.FloorToInt(_heldTime);
		if (left == _secondsLeft) return;

		_secondsLeft = left;
		if (left > 0) {
			countEvent.Invoke(left);
			return;
		}
		_holding = false;
		holdClick.Invoke();
	}
}

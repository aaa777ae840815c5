using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves the map camera up and down between minY and maxY; the place is kept as a ratio (0 at
/// minY, 1 at maxY) so it can be saved and restored.
/// </summary>
public class CamScroller : MonoBehaviour {
	public float minY;
	public float maxY;
	// Ratio moved per pixel dragged.
	public float dragSpeed = 0.001f;
	// A press that drags further than this (pixels) is a swipe, not a click.
	public float clickThreshold = 10f;

	private float _ratio;
	private bool _mouseScrolling = true;
	private float _lastMouseY;
	private float _dragDistance;

	void Update() {
		if (!_mouseScrolling) return;

		if (Input.GetMouseButtonDown(0)) {
			_lastMouseY = Input.mousePosition.y;
			_dragDistance = 0;
		} else if (Input.GetMouseButton(0)) {
			float delta = Input.mousePosition.y - _lastMouseY;
			_lastMouseY = Input.mousePosition.y;
			_dragDistance += Mathf.Abs(delta);
			// The map follows the finger, so dragging up moves the camera down.
			setRatio(_ratio - delta * dragSpeed);
		}
	}

	private void setRatio(float ratio) {
		_ratio = Mathf.Clamp01(ratio);
		Vector3 pos = transform.position;
		pos.y = minY + (maxY - minY) * _ratio;
		transform.position = pos;
	}

	public void goToRatio(float ratio, bool instant) {
		if (instant) {
			setRatio(ratio);
		} else {
			scrollToRatio(ratio, 0.5f);
		}
	}

	public void scrollToRatio(float ratio, float time) {
		DOTween.To(() => _ratio, x => setRatio(x), ratio, time).SetEase(Ease.InOutSine);
	}

	public float getCurrentScrollRatio() {
		return _ratio;
	}

	public void EnableMouseScrolling() {
		_mouseScrolling = true;
	}

	public void DisableMouseScrolling() {
		_mouseScrolling = false;
	}

	public bool hasJustScrolled() {
		return _dragDistance > clickThreshold;
	}
}

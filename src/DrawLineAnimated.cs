using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dialog line that draws itself in (its Image filling from 0 to 1 in speed seconds) and out
/// again (to 0 in hideSpeed seconds).
/// </summary>
[RequireComponent(typeof(Image))]
public class DrawLineAnimated : MonoBehaviour, IShowHidable {
	public float speed = 1f;
	public float hideSpeed = 0.5f;

	private Image _image;
	private bool _animating;
	private float _from;
	private float _to;
	private float _time;
	private float _duration;

	void Awake() {
		_image = GetComponent<Image>();
	}

	public void Show() {
		_image.fillAmount = 0;
		animateTo(1, speed);
	}

	public void Hide() {
		animateTo(0, hideSpeed);
	}

	public void StopAnimation() {
		_animating = false;
	}

	private void animateTo(float to, float duration) {
		_from = _image.fillAmount;
		_to = to;
		_time = 0;
		_duration = duration;
		_animating = true;
	}

	void Update() {
		if (!_animating) return;
		_time += Time.deltaTime;
		float t = Mathf.Clamp01(_time / _duration);
		_image.fillAmount = _from + (_to - _from) * t;
		_animating = t < 1;
	}
}

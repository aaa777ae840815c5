using UnityEngine;
using DG.Tweening;

/// <summary>
/// The hero's body line, from the tail (ratio 0) to the head (ratio 1) along the object's x axis,
/// mirrored when flipped. It stretches, wobbles and its tail bends with the force it is given.
/// </summary>
public class Spine : MonoBehaviour {
	public float length = 1f;
	public float thickness = 0.4f;
	public float defaultRatio = 1f;
	public float stretchRatio = 1f;
	public float wobble = 0f;
	public float wobbleSpeed = 30f;
	public float tailBend = 2f;
	public bool flipped = false;

	private Vector2 _velocity;
	private Vector2 _bend;

	// A killed tween keeps running but no longer writes, so one kill stops every tween of its kind.
	private int _lengthKills;
	private int _wobbleKills;

	public void changeLength(float ratio, float time, Ease ease, float delay = 0f) {
		int kills = _lengthKills;
		DOTween.To(() => stretchRatio, x => { if(kills == _lengthKills) stretchRatio = x; }, ratio, time).SetEase(ease).SetDelay(delay);
	}

	public void changeWobble(float amount, float time, Ease ease, float delay = 0f) {
		int kills = _wobbleKills;
		DOTween.To(() => wobble, x => { if(kills == _wobbleKills) wobble = x; }, amount, time).SetEase(ease).SetDelay(delay);
	}

	public void killTweenerLength() {
		_lengthKills++;
	}

	public void killTweenerWobble() {
		_wobbleKills++;
	}

	public bool isFlipped() {
		return flipped;
	}

	public void setVelocity(Vector2 velocity) {
		_velocity = velocity;
	}

	public void FixedUpdate() {
		// The tail eases toward the latest force, and back to rest when none comes.
		_bend = Vector2.Lerp(_bend, _velocity, 0.2f);
		_velocity = Vector2.zero;
	}

	public SpinePointInfo getPointOnPath(float ratio) {
		int facing = flipped ? -1 : 1;
		float angle = transform.eulerAngles.z;
		Vector2 right = MathUtils.getForceFromAngle(angle, facing);
		Vector2 up = MathUtils.getForceFromAngle(angle + 90f, 1f);
		float len = length * stretchRatio;

		// Bend and wobble move the tail most and leave the head where it is.
		Vector2 sway = _bend * tailBend + up * (Mathf.Sin(Time.timeSinceLevelLoad * wobbleSpeed) * wobble);
		float tail = 1f - ratio;
		Vector2 center = (Vector2)transform.position + right * ((ratio - 0.5f) * len) + sway * (tail * tail);
		Vector2 tangent = right * len - sway * (2f * tail);
		Vector2 normal = new Vector2(-tangent.y, tangent.x).normalized * (facing * thickness * 0.5f);

		SpinePointInfo info = new SpinePointInfo();
		info.botPos = center - normal;
		info.topPos = center + normal;
		info.flipped = facing;
		// Measured on the mirrored line, so a flipped (x-mirrored) part gets the same tilt mirrored.
		info.angleDegrees = Mathf.Atan2(tangent.y * facing, tangent.x * facing) * Mathf.Rad2Deg;
		return info;
	}
}

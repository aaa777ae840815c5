/*
 * Animates two wing rectangles between their starting sizes and a shared end size with a
 * coroutine. Start records the sizes and expands once. Contract plays the same timing backwards,
 * using the In curve.
 */
using System.Collections;
using UnityEngine;

public class UIWingExpander : MonoBehaviour
{
	public RectTransform leftWing;
	public RectTransform rightWing;
	[Range(0.2f, 3.0f)]
	public float duration = 0.2f;
	public float endWidth = 100;
	public float startDelay = 1f;

	public AnimationCurve animationCurveIn = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
	public AnimationCurve animationCurveOut = AnimationCurve.EaseInOut(1f, 1f, 0f, 0f);

	private Vector2 _leftStartSize;
	private Vector2 _rightStartSize;
	private Vector2 _endSize;

	private void Start()
	{
		_leftStartSize = leftWing.sizeDelta;
		_rightStartSize = rightWing.sizeDelta;
		// Both wings share one end size, using endWidth and the left wing's height.
		_endSize = new Vector2(endWidth, leftWing.sizeDelta.y);
		Expand();
	}

	public void Expand()
	{
		StartCoroutine(Animate());
	}

	private IEnumerator Animate(bool reverse = false)
	{
		float currentAnimationTime = 0f;

		// startDelay applies to both expanding and contracting.
		yield return new WaitForSeconds(startDelay);

		do
		{
			// The time is normalized, so for example duration 0.5 at 60 fps adds about 0.033 per
			// frame, which is about 30 frames.
			currentAnimationTime += Time.deltaTime/duration;

			if(!reverse)
			{
				// The last step can push the time past 1, but Vector2.Lerp clamps its t to the
				// range 0 to 1, so the wings stop exactly at the target when the curve returns 1
				// or more.
				leftWing.sizeDelta = Vector2.Lerp(_leftStartSize, _endSize, animationCurveOut.Evaluate(currentAnimationTime));
				rightWing.sizeDelta = Vector2.Lerp(_rightStartSize, _endSize, animationCurveOut.Evaluate(currentAnimationTime));
				
			}
			else
			{
				leftWing.sizeDelta = Vector2.Lerp(_endSize, _leftStartSize, animationCurveIn.Evaluate(currentAnimationTime));
				rightWing.sizeDelta = Vector2.Lerp(_endSize, _rightStartSize, animationCurveIn.Evaluate(currentAnimationTime));
			}
			
			yield return null;

		} while(currentAnimationTime < 1f);
	}

	public void Contract()
    {
		StartCoroutine(Animate(true));
    }
}

/*
 * Keeps an audio object alive across scene loads. On the next level load it fades the volume to
 * zero along a curve, then destroys the object.
 */
using UnityEngine;
using DG.Tweening;

public class RemoveSoundSmoothlyOnSceneChange : MonoBehaviour {

	[SerializeField]
	private float _fadeTime = 2.5f;

	[SerializeField]
	private AnimationCurve _curve;

	private bool _isFadingOut;
	private bool _hasStartRun;

	// Use this for initialization
	public void Start () {
		gameObject.transform.parent = null;
		DontDestroyOnLoad(gameObject);
		_hasStartRun = true;
	}

	public void OnLevelWasLoaded()
	{
		// Skips loads that arrive before Start has detached and kept the object.
		if (!_hasStartRun)
		{
			return;
		}
		// Stops a later load from starting a second fade.
		if (_isFadingOut)
		{
			return;
		}
		_isFadingOut = true;
		GetComponent<AudioSource>().DOFade(0, _fadeTime).SetEase(_curve).OnComplete(OnFadeOutComplete);
	}

	private void OnFadeOutComplete()
	{
		Destroy(gameObject);
	}
}

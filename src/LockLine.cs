/*
 * Sways the object around its z axis on a sine wave with a random phase and speed per instance,
 * and can flatten it vertically on demand.
 */
using UnityEngine;
using DG.Tweening;

public class LockLine : MonoBehaviour {

	private float _startRotation;
	public float speed;
	public float rotationAmount;

	// Use this for initialization
	void Start ()
	{
		_startRotation = Random.Range (-3.0f, 3.0f);
		// Scales the inspector speed by 0.6 to 1.4, so a speed of 2 becomes 1.2 to 2.8.
		speed *= Random.Range(0.6f, 1.4f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		float sinValue = Time.timeSinceLevelLoad * speed;
		float rotation = Mathf.Sin (sinValue + _startRotation);
		rotation *= rotationAmount;

		transform.localEulerAngles = new Vector3 (0, 0, rotation);
	}

	public void Hide (float delay = 0) {
		transform.DOScaleY(0, 0.2f).SetDelay(delay);
	}
}

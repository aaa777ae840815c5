/*
 * Drives a cover and reveal transition by tweening a ratio that is written into the sprite
 * material's "_Cutoff" value. The ratio starts at 1 in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class TransitionLayer : MonoBehaviour
{
	private float _ratio;

	private Material _mat;

	public void Awake()
	{
		_mat = GetComponent<SpriteRenderer>().material;

		ratio = 1f;
	}

	public void Start(){}

	public void cover(float speed)
	{
		// speed is the tween length in seconds. The tween runs through the ratio property, so
		// every step also updates the material.
		DOTween.To(()=> ratio, x=> ratio = x, 0f, speed).SetEase(Ease.InOutSine);
	}
	
	public void reveal(float speed)
	{
		DOTween.To(()=> ratio, x=> ratio = x, 1f, speed).SetEase(Ease.InOutSine);
	}

	public float ratio
	{
		get
		{
			return _ratio;
		}
		
		// Each assignment writes straight to the material, so ratio must not be set before Awake
		// has cached _mat.
		set
		{
			_ratio = value;
			
			updateToRatio();
		}

	}

	void updateToRatio()
	{
		_mat.SetFloat("_Cutoff", _ratio);
	}

}

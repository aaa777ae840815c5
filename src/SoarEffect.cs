/*
 * Bobs the object's local position back and forth along the vector in `amount`, following a sine
 * wave, from a coroutine that runs while `_animating` is set. `Awake` records the rest position
 * and starts the motion; `Stop` clears the flag so the loop ends on its next pass. The optional
 * random offset keeps several copies from moving in step.
 */
using UnityEngine;
using System;

public class SoarEffect : MonoBehaviour, IStartStoppable
{

    public Vector3 amount;

    [SerializeField]
    private bool _randomStart;
    private float _startOffset;
    public float speed = 0.4f;

    private SpriteRenderer _renderer;
    private Vector3 _startPos;
    private bool _animating = true;

    // Use this for initialization
    private void Awake ()
    {
        _renderer = this.GetComponent<SpriteRenderer>();

        if (_randomStart) {
            // Shifts the sine phase, so copies that share the same speed and amount still sit at
            // different points of the wave.
            _startOffset = UnityEngine.Random.Range(0f, 100f);
        }

        _startPos = transform.localPosition;
        Start();
    }

    private System.Collections.IEnumerator Animate() {
        while(_animating) {
            // At speed 0.4 the phase gains 0.4π per second, so one full swing takes 5 seconds.
            float phase = (Time.fixedTime + _startOffset) * speed * Mathf.PI;
            float currentOffset = Mathf.Sin(phase);
            Vector3 effectAmount = amount * currentOffset;

            // The offset is added to the position saved in `Awake`, not to the current one, so the
            // motion never drifts.
            _renderer.transform.localPosition = _startPos + effectAmount;
            yield return null;
        }
    }

    public void Start ()
    {
        _animating = true;
        StartCoroutine(Animate());
    }
    
    public void Stop ()
    {
        _animating = false;
    }

}

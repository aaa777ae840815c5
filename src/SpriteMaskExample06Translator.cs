/*
 * Swings the target back and forth around its starting position. Only the difference between `max`
 * and `min` matters, so the position runs from the start minus that difference to the start plus
 * it.
 */
using UnityEngine;

public class SpriteMaskExample06Translator : MonoBehaviour {

    public Transform target;
    public Vector2 min;
    public Vector2 max;

    Vector2 basePosition;
    Vector2 deltaPosition;

    void Start() {
        basePosition   = target.localPosition;
        deltaPosition  = max - min;
    }

    void Update () {
        float amount  = Mathf.Sin(Time.time);
        Vector2 delta = deltaPosition;
        delta.Scale(new Vector2(amount,amount));

        target.localPosition = basePosition + delta;
    }
}

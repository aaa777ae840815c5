/*
 * Nudges the object down once, then repeatedly punches it upward with a random tilt at random
 * intervals.
 */
using DG.Tweening;
using UnityEngine;
public class PunchMove : MonoBehaviour {

    [MinMaxSlider(2,4)]
    public Vector2 timeRange = new Vector2(2,4);

    void Start()
    {
        transform.localPosition += new Vector3(0, -0.05f, 0);
        Invoke("Punch", Random.Range(timeRange.x, timeRange.y));
    }

    void Punch()
    {
        transform.DOPunchPosition(new Vector3(0, 0.1f, 0), 0.2f, 10, 0.5f, false);
        transform.DOPunchRotation(new Vector3(0, 0, Random.Range(-10f, 10f)), 0.2f, 10, 1f);
        // Rescheduling from inside Punch keeps the loop running, and each wait is drawn anew from
        // timeRange.
        Invoke("Punch", Random.Range(timeRange.x, timeRange.y));
    }
}

/*
 * Squashes and stretches the target in turn, with x and y scale moving between 0.8 and 1.2 in
 * opposite directions.
 */
using UnityEngine;

public class SpriteMaskExample06Scaller : MonoBehaviour {

    public Transform target;

    void Update () {
        float osc = 0.2f * Mathf.Sin(Time.time);
        target.localScale = new Vector3(1f-osc, 1f+osc,0f);
    }
}

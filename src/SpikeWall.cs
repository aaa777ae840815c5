/*
 * Builds a wall of spike objects between this object and `_end`, spawning them over about 0.2
 * seconds, and later destroys them one by one over a similar time. `Build` fills `_activeSpikes`,
 * and `BreakAPart` first stops the build and then empties that same list, so a removal can cut
 * short a wall that is still going up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpikeWall : MonoBehaviour {

    [SerializeField]
    private GameObject[] _spikes;

    [SerializeField]
    private GameObject _end;

    /// <summary>
    /// Holds two spikes per point along the line, in spawn order, and `BreakAPart` destroys them in
    /// that order.
    /// </summary>
    private List<GameObject> _activeSpikes;
    private Coroutine _build;

    public void Start () {
        BuildWall();
    }
    
    public void BuildWall () {
        _build = StartCoroutine(Build());
    }

    public void RemoveWall () {
        StartCoroutine(BreakAPart());
    }

    private System.Collections.IEnumerator Build() {
        Vector2 startPos = transform.position;
        Vector2 endPos = _end.transform.position;

        float totalDistance = Vector2.Distance(startPos, endPos);
        float spread = 0.4f;

        // The spacing is rounded to a whole number of spikes and then recomputed so they fill the
        // length exactly: a distance of 2.1 gives round(5.25) = 5 spikes, and the spread becomes
        // 0.42.
        int numberOfSpikes = Mathf.RoundToInt(totalDistance / spread);
        spread = totalDistance / numberOfSpikes;
        Vector2 delta = startPos - endPos;
        // This is the direction of the line from the end towards this object, in degrees, and each
        // spike is rotated to match it.
        float angle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;

        float animTime = 0.2f;

        float oldTime = Time.timeSinceLevelLoad;

        // Spawns are spread evenly over the 0.2 seconds. With 5 spikes that is one every 0.04
        // seconds.
        float spawnInterval = animTime / numberOfSpikes;
        float totalTime = 0;
        int spawns = 0;
        _activeSpikes = new List<GameObject>();

        bool run = true;

        while (run) {
            float currTime    = Time.timeSinceLevelLoad;
            float passedTime = currTime - oldTime;
            oldTime = currTime;
            totalTime += passedTime;

            // Frame time builds up in `totalTime`, and a long frame can spawn several points at
            // once, so the wall takes the same time whatever the frame rate.
            while (totalTime > spawnInterval) {
                totalTime -= spawnInterval;

                // Dividing by count minus one places the first point on the start and the last on
                // the end: with 5 spikes the ratios are 0, 0.25, 0.5, 0.75 and 1.
                float ratio    = (1.0f / (numberOfSpikes - 1)) * spawns;
                Vector2 currPos    = Vector2.Lerp(startPos, endPos, ratio);

                // At each point two copies face opposite ways along the line.
                _activeSpikes.Add(AddASpike(currPos, angle - 180f));
                _activeSpikes.Add(AddASpike(currPos, angle));

                spawns++;

                if (spawns >= numberOfSpikes) {
                    run = false;
                    break;
                }
            }

            yield return null;
        }
    }

    private System.Collections.IEnumerator BreakAPart() {
        StopCoroutine(_build);

        // A null or empty list means no wall is standing, so nothing is removed.
        if(_activeSpikes != null && _activeSpikes.Count > 0) {
            int count = _activeSpikes.Count;

            float animTime = 0.2f;

            float oldTime = Time.timeSinceLevelLoad;

            // The count covers both spikes at each point, so the whole list is removed in about
            // 0.2 seconds.
            float spawnInterval = animTime / count;
            float totalTime = 0;

            int removed = 0;

            bool run = true;
            while (run) {
                float currTime    = Time.timeSinceLevelLoad;
                float passedTime = currTime - oldTime;
                oldTime = currTime;
                totalTime += passedTime;

                while (totalTime > spawnInterval) {
                    totalTime -= spawnInterval;

                    Destroy(_activeSpikes[removed]);

                    removed++;

                    if (removed > count - 1) {
                        run = false;
                        break;
                    }
                }

                yield return null;
            }
        }
        // Clearing the list means a second removal finds nothing to destroy.
        _activeSpikes = null;
    }

    private GameObject AddASpike(Vector2 position, float rotation)
    {
        var obj = Instantiate(GetRandomSpike());
        obj.transform.position = position;
        obj.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, rotation));
        return obj;
    }

    private GameObject GetRandomSpike()
    {
        int index = Mathf.FloorToInt(_spikes.Length * UnityEngine.Random.value);
        return _spikes[index];
    }

}

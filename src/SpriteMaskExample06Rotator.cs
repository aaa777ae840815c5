/*
 * Turns every transform in the first array clockwise and every one in the second counterclockwise,
 * at 10 degrees per second about the z axis.
 */
using UnityEngine;

public class SpriteMaskExample06Rotator : MonoBehaviour {
    public Transform[] clockwise;
    public Transform[] counterclockwise;

    // Update is called once per frame
    void Update () {
        float timeAdvance = Time.deltaTime*10;

        for(int i = 0; i < clockwise.Length; i++) 
        {   
            clockwise[i].Rotate( 0f, 0f, timeAdvance );
        }

        for(int i = 0; i < counterclockwise.Length; i++)
        {   
            counterclockwise[i].Rotate( 0f, 0f, -timeAdvance );
        }
    }
}

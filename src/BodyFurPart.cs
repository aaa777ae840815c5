/*
 * Per-part settings that BodyFur reads to place and sway one fur piece.
 */
using UnityEngine;

public class BodyFurPart : MonoBehaviour {

	public float ratioX;

	public float ratioY;

	public float timeOffset;

	public float rotationStart;

	public float windWaveSpeed=10.0f;

	public float windWaveRotation=20.0f;

}

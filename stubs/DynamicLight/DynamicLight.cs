// Stand-in for the 2D light package's DynamicLight: holds what the scripts set, casts no light.
using UnityEngine;

public class DynamicLight : MonoBehaviour {
	public Material LightMaterial;
	public float LightRadius;
}

using UnityEngine;

/// <summary>
/// Puts a copy of the particles prefab at a place, e.g. the hero's death burst.
/// </summary>
public class ParticleInstantiator : MonoBehaviour {
	public GameObject particlesPrefab;

	public void apply(Vector3 position, Quaternion rotation) {
		GameObject particles = Instantiate(particlesPrefab);
		particles.transform.position = position;
		particles.transform.rotation = rotation;
	}
}

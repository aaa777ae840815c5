// Stand-in for the sprite-mask package's SpriteMask: masking is its material on the masked sprites, nothing is drawn.
using UnityEngine;

public class SpriteMask : MonoBehaviour {
	public Material material;

	// Puts the mask's material on every sprite renderer at or under t.
	public void updateSprites(Transform t) {
		SpriteRenderer r = t.GetComponent<SpriteRenderer>();
		if (r != null) r.sharedMaterial = material;
		foreach (Transform child in t) updateSprites(child);
	}
}

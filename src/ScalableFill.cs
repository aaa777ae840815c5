using UnityEngine;

/// <summary>
/// A section that a FillScaler sizes to its share (fillPercentage) of the container.
/// </summary>
public class ScalableFill : MonoBehaviour {
	public float fillPercentage;
	public bool addedToHierarchy;

	public void ResizeTo(Vector2 size) {
		// Sliced sprites take the size; anything else is scaled to it.
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if(sprite != null) {
			sprite.size = size;
		} else {
			transform.localScale = new Vector3(size.x, size.y, 1f);
		}
	}
}

using UnityEngine;

/// <summary>
/// The hole the hero comes out of: masks the hero while it is inside and tells when it is out.
/// Tagged "entrance", with a trigger collider.
/// </summary>
public class Entrance : Masker {
	public delegate void EntranceEvent();
	public event EntranceEvent onMaskableOutOfEntrance;

	public void OnTriggerEnter2D(Collider2D other) {
		Maskable maskable = other.GetComponent<Maskable>();
		if(maskable != null) {
			mask(maskable);
		}
	}

	public void OnTriggerExit2D(Collider2D other) {
		Maskable maskable = other.GetComponent<Maskable>();
		if(maskable == null) {
			return;
		}

		unMask(maskable);
		if(onMaskableOutOfEntrance != null) {
			onMaskableOutOfEntrance();
		}
	}
}

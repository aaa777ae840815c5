/*
 * Applies the SpriteMask on the child named mask to every transform in a Maskable's list. unMask
 * restores the saved materials. Null lists and null entries are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class Masker : MonoBehaviour {
	[HideInInspector]
	public SpriteMask spriteMask;

	public virtual void Awake(){
		// If no child is named mask, Find returns null and calling GetComponent on it throws.
		spriteMask = transform.Find("mask").GetComponent<SpriteMask>();
	}

	public void mask(Maskable target){
		List<Transform> items = target.items;
		if(items == null) {
			return;
		}

		int numOfObjects = items.Count;
		for(int i=0; i<numOfObjects; ++i){
			Transform t = items[i];
			if(t == null) {
				continue;
			}

			// Materials are saved before masking so unMask can restore them.
			MaterialUtils.saveMaterialRecursively(t);
			spriteMask.updateSprites(t);
		}
	}

	public void unMask(Maskable target){
		List<Transform> items = target.items;
		if(items == null) {
			return;
		}
		
		int numOfObjects = items.Count;
		for(int i=0; i<numOfObjects; ++i){
			Transform t = items[i];
			if(t == null) {
				continue;
			}
			
			MaterialUtils.resetMaterialRecursively(t);
		}
	}
	
}

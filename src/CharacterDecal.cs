/*
 * Drives the colour of a decal on the character through DOTween colour tweens on its material
 * instance. It returns to its start colour once, the first time the tagged entrance raises
 * onMaskableOutOfEntrance, and colorize flashes it between two colours.
 */
using UnityEngine;
using DG.Tweening;

public class CharacterDecal:MonoBehaviour {
	public AnimationCurve	curveYoyo;
	public Color			color1;
	public Color			color2;
	private Material		_material;
	private Entrance		_entrance;
	
	public void Awake () {
		//don't rotate with the player
		if ( transform.parent != null )
			if ( transform.parent.parent != null ) {
				//make sure it's masked by the level mask
				Maskable maskable = transform.parent.parent.GetComponent<Maskable>();
				if ( maskable != null ) maskable.addItem ( transform );
			}
		
		// Registration with the grandparent's Maskable has to happen before this detach, while the
		// hierarchy can still be walked.
		transform.parent = null;
		
		_entrance = GameObject.FindWithTag ( "entrance" ).GetComponent<Entrance>();
		_entrance.onMaskableOutOfEntrance += setStartColor;
		
		_material = GetComponent<MeshRenderer>().material;
	}
	
	public void setStartColor () {
		// Unsubscribes itself first, so the fade to color1 runs only for the first event.
		_entrance.onMaskableOutOfEntrance -= setStartColor;
		_material.DOColor ( color1, 0.5f ).SetEase ( Ease.InOutSine );
	}
	
	public void colorize ( Color fromColor, Color toColor, int loops=1, AnimationCurve curve=null, float speedToNewColor=0.2f, float curveTime=1f ) {
		// A null curve falls back to the yoyo curve set in the inspector.
		if ( curve == null ) curve = curveYoyo;
		
		_material.DOColor ( fromColor, speedToNewColor ).SetEase ( Ease.InOutSine );
		// Starts once the first tween has finished; with loops=2 and Yoyo it goes to toColor and
		// back to fromColor.
		_material.DOColor ( toColor, curveTime ).SetDelay ( speedToNewColor ).SetEase ( curve ).SetLoops ( loops, LoopType.Yoyo );
	}
}

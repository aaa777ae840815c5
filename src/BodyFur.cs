/*
 * Attaches child fur pieces to a spine path every frame. Awake registers with a Maskable on the
 * grandparent if there is one, records each child BodyFurPart with its original scale and a
 * staggered wind offset, then detaches to the world origin. LateUpdate places each part between
 * the spine's bottom and top points and mirrors it by the spine's flip value.
 */
using UnityEngine;
using System.Collections.Generic;

public class BodyFur : MonoBehaviour {


	public Spine spine;

	private Transform _cachedTransform;

	private List<BodyFurPart> _fur=new List<BodyFurPart>();

	/// <summary>
	/// Parallel to _fur, with the same index for each part.
	/// </summary>
	private List<Vector3> _scales=new List<Vector3>();

	public void Awake() {
		_cachedTransform=transform;
		if(transform.parent!=null && transform.parent.parent!=null) {
			Maskable maskable=_cachedTransform.parent.parent.GetComponent<Maskable>();
			if(maskable!=null) {
				maskable.addItem(_cachedTransform);
			}
		}

		findFur();

		// The Maskable lookup above must run first, because it reads the parent chain that this
		// line removes.
		transform.parent=null;
		transform.position=Vector2.zero;
		transform.rotation=Quaternion.identity;
		transform.localScale=Vector3.one;
	}

	private void findFur() {
		Transform partTr;
		int count=_cachedTransform.childCount;
		BodyFurPart bodyFurPart;
		for(int i=0;i<count;i++) {
			partTr=_cachedTransform.GetChild(i);
			bodyFurPart=partTr.GetComponent<BodyFurPart>();
			if(bodyFurPart!=null) {
				// The index counts every child. With 5 children, the offsets run 0, 0.05 and so on
				// up to 0.2. A single child gets 0, which avoids dividing by zero.
				bodyFurPart.timeOffset=count>1 ? 0.2f/(count-1)*i : 0.0f;
				_scales.Add(bodyFurPart.transform.localScale);
				_fur.Add(bodyFurPart);
			}
		}
	}

	public void LateUpdate() {
		updateToSpine();
	}

	private void updateToSpine() {

		int len=_fur.Count;

		BodyFurPart bodyFurPart;
		Vector3 originalScale;

		Vector3 scale=new Vector3(1.0f,1.0f,1.0f);
		
		for(int i=0;i<len;i++) {
			bodyFurPart=_fur[i];
			originalScale=_scales[i];
			
			SpinePointInfo info=spine.getPointOnPath(bodyFurPart.ratioX);

			Vector2 pos=Vector2.Lerp(info.botPos,info.topPos,bodyFurPart.ratioY);

			float windRotate=Mathf.Sin((Time.timeSinceLevelLoad+bodyFurPart.timeOffset)*bodyFurPart.windWaveSpeed)*bodyFurPart.windWaveRotation;

			// flipped multiplies both the x scale and the start rotation, so a negative value
			// mirrors the part.
			scale.x=originalScale.x*info.flipped;
			scale.y=originalScale.y;
			bodyFurPart.transform.localScale=scale;

			bodyFurPart.transform.rotation=Quaternion.Euler(new Vector3(0.0f,0.0f,info.angleDegrees+windRotate+bodyFurPart.rotationStart*info.flipped));

			bodyFurPart.transform.position=pos;
		}
	}
}

/*
 * Sets this object's Canvas sorting order on request; SetSorting works only after Awake caches the
 * Canvas.
 */
using UnityEngine;


public class PrimaryHUDSection : MonoBehaviour {

	private Canvas _canvas;

	// Use this for initialization
	void Awake ()
	{
		_canvas = GetComponent<Canvas> ();
    }
	
	public void SetSorting (int startIndex) {
        _canvas.sortingOrder = startIndex;
    }

}

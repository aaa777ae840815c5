/*
 * Fades each active Graphic on or under this object in over showTime and starts each
 * DrawLineAnimated there drawing itself in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteScreen : MonoBehaviour {
	public float showTime = 0.5f;

	public void show() {
		foreach (Graphic graphic in GetComponentsInChildren<Graphic>()) {
			Color c = graphic.color;
			// Zeroing alpha first makes each fade start from invisible.
			c.a = 0;
			graphic.color = c;
			graphic.DOFade(1, showTime);
		}
		foreach (DrawLineAnimated line in GetComponentsInChildren<DrawLineAnimated>()) {
			line.Show();
		}
	}
}

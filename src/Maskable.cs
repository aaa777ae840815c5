/*
 * Holds the list of transforms that Masker masks and unmasks together.
 */
using System.Collections.Generic;
using UnityEngine;

public class Maskable : MonoBehaviour {
	public List<Transform> items = new List<Transform>();

	public void addItem(Transform item){
		items.Add(item);
	}
}

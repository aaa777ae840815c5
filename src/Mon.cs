using UnityEngine;

public class Mon : MonoBehaviour {
	public Color startColor = new Color();
	public float life = 100.0f;
	public string asdasdsa = "placeholder";

	// Use this for initialization
	void Awake ()
	{
		// Replaces both the field default and any inspector value with 200.
		life = 200.0f;
	}

	public void SetText (string text) {
		this.asdasdsa = text;
	}

	// Update is called once per frame
	void Update () {
	}
}

using UnityEngine;
using UnityEngine.Serialization;

public class Mon : MonoBehaviour {
	public Color startColor = new Color();
	public float life = 100.0f;
	[FormerlySerializedAs("asdasdsa")] public string text = "placeholder";

	// Use this for initialization
	void Awake ()
	{
		// Replaces both the field default and any inspector value with 200.
		life = 200.0f;
	}

	public void SetText (string text) {
		this.text = text;
	}

	// Update is called once per frame
	void Update () {
	}
}

using UnityEngine;

[RequireComponent(typeof(MeshRenderer))] 
public class MeshMaterialColor : MonoBehaviour {

	private Renderer _renderer;
	public Color tintColor;

	// Use this for initialization
	public void Awake ()
	{
		_renderer = GetComponent<Renderer>();
		_renderer.material.color = tintColor;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// Set every frame so tint changes made at runtime show up on the renderer's material
		// instance.
		_renderer.material.color = tintColor;
	}
}

// Stand-in for the Unity engine's renderers, materials, sprites and textures: they hold values, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;
		Dictionary<string, float> _floats = new Dictionary<string, float>();
		// The renderer whose own copy this is (see Renderer.material).
		internal Renderer owner;

		public Material() { }
		public Material(Material source) {
			name = source.name + " (Instance)";
			color = source.color;
			_floats = new Dictionary<string, float>(source._floats);
		}

		public void SetFloat(string property, float value) { _floats[property] = value; }
	}

	public class Renderer : Component {
		public int sortingOrder;
		public Material sharedMaterial;

		// The first get makes this renderer's own copy, as Unity does, so changing it leaves other users of the material alone.
		public Material material {
			get {
				if (sharedMaterial == null || sharedMaterial.owner != this) {
					sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					sharedMaterial.owner = this;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public Vector2 size;
	}

	public class Texture2D : Object {
		public int width, height;

		// Placeholder art: a new texture is blank, opaque white, and nothing draws on it.
		public Texture2D(int width, int height) {
			this.width = width; this.height = height;
		}

		public Color GetPixel(int x, int y) { return Color.white; }
	}

	public class Sprite : Object {
		public Rect rect;
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect };
		}
	}
}

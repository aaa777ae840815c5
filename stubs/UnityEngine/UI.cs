// Stand-in for the Unity engine's UI (UnityEngine.UI): graphics and controls that hold their values, nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		// What CrossFadeColor leaves on top of color (the renderer's tint in Unity); the fade is at once.
		public Color crossFadeColor { get; private set; } = Color.white;

		public RectTransform rectTransform => GetComponent<RectTransform>();

		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
			crossFadeColor = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, crossFadeColor.a);
		}
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic {
		public string text = "";
	}

	public class Image : MaskableGraphic {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Selectable : MonoBehaviour { }

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> { }

		public SliderEvent onValueChanged = new SliderEvent();
		float _value;

		public float value {
			get { return _value; }
			set {
				float v = Mathf.Clamp01(value);
				if (v == _value) return;
				_value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}

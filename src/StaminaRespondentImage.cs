/*
 * Picks one of the serialized sprites and its matching caption from the stamina ratio when the
 * object wakes. The sprite and the caption share the same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaRespondentImage : MonoBehaviour {

	[SerializeField]
	private Sprite[] _images;

	[SerializeField]
	private Image _image;

	[SerializeField]
	private Text _imageText;

	private string[] _imageString = {"ILLI IS SLEEPING", "ILLI IS TIRED", "ILLI IS AWAKE", "ILLI IS CHARGED"};

	public void Awake () {
		ChangeImage();
	}

	private void ChangeImage () {
		// The small subtraction keeps a full ratio in range: with 4 sprites, a ratio of 1 gives
		// floor(3.999) = 3, a ratio of 0.5 gives 1, and a ratio of 0 gives -1, which is then
		// clamped to 0.
		var pick = Mathf.FloorToInt(_images.Length * StaminaManager.script.GetStamninaRatio() - 0.001f);

		if (pick < 0) {
			pick = 0;
		}

		_image.sprite = _images[pick];
		SetImageText(pick);
	}

	private void SetImageText (int pick) {
		_imageText.text = _imageString[pick];
	}
    
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The invisible button over a dialog's whole screen: a click dismisses the dialog.
/// </summary>
[RequireComponent(typeof(Button))]
public class FullscreenDismissOverlay : MonoBehaviour {
	void Awake() {
		GetComponent<Button>().onClick.AddListener(onClick);
	}

	private void onClick() {
		GetComponentInParent<Overlay>().DismissClicked();
	}
}

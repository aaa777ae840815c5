/*
 * A dialog box whose title and body texts are set through SetContent.
 */
using UnityEngine.UI;

public class OverlayAlert : OverlayBox {
	public Text title;
	public Text content;

	public void SetContent(string title, string content) {
		this.title.text = title;
		this.content.text = content;
	}
}

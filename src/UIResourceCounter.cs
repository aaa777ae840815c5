using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A HUD number that counts to its new value rather than jumping.
/// </summary>
public class UIResourceCounter : MonoBehaviour {
	public Text text;

	protected int _currentAmount;

	public void UpdateCount() {
		text.text = _currentAmount.ToString();
	}

	public void AnimateChange(int amount) {
		DOTween.To(() => (float)_currentAmount, x => {
			_currentAmount = Mathf.RoundToInt(x);
			UpdateCount();
		}, amount, 0.5f);
	}
}

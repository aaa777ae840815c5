using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A spot on the level map: a level or a lock gate. Its state is what the map shows (0 locked,
/// 1 unlocked, 2 cleared); linkedItems are the spots that follow it on the path (a lock gate's
/// are the levels behind it).
/// </summary>
public abstract class LSitem : MonoBehaviour {
	public delegate void ItemEvent();
	public event ItemEvent onUnlockAnimationComplete;

	public List<LSitem> linkedItems = new List<LSitem>();
	// Where CamScroller stops to show this item.
	public float scrollRatio;
	public SpriteRenderer icon;
	// The path to the next item; the last item has none.
	public SpriteRenderer linkLine;

	protected int _state;

	public virtual void lockItem() {
		_state = 0;
		icon.color = LevelSelector.script.lockedColor;
	}

	public virtual void unlockItem() {
		_state = 1;
		icon.color = LevelSelector.script.unlockedColor;
	}

	public virtual bool isUnlocked() {
		return _state >= 1;
	}

	public virtual bool isCleared() {
		return _state == 2;
	}

	/// <summary>
	/// The following levels that are open but not yet cleared, looking through the open lock gates
	/// on the way; a gate that opened on this visit comes before what it opens.
	/// </summary>
	public List<LSitem> getUnlockedLinkedItems() {
		List<LSitem> ret = new List<LSitem>();
		foreach (LSitem item in linkedItems) {
			LSLockItem gate = item as LSLockItem;
			if (gate == null) {
				if (item.isUnlocked() && !item.isCleared()) ret.Add(item);
			} else if (gate.isCleared()) {
				if (gate.justUnlocked) ret.Add(gate);
				ret.AddRange(gate.getUnlockedLinkedItems());
			}
		}
		return ret;
	}

	public void setLinkLineColor(bool animate) {
		if (linkLine == null) return;
		Color c = _state == 2 ? LevelSelector.script.clearedColor : LevelSelector.script.lockedColor;
		if (animate) {
			DOTween.To(() => linkLine.color, x => linkLine.color = x, c, 0.5f);
		} else {
			linkLine.color = c;
		}
	}

	/// <summary>
	/// Unlocks the item and fades it from its shown colour to the unlocked one; onUnlockAnimationComplete follows after time.
	/// </summary>
	public void AnimateUnlock(float time) {
		Color from = icon.color;
		unlockItem();
		Color to = icon.color;
		icon.color = from;
		DOTween.To(() => icon.color, x => icon.color = x, to, time);
		transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0), time, 10, 1);
		Invoke("unlockAnimationDone", time);
	}

	private void unlockAnimationDone() {
		if (onUnlockAnimationComplete != null)
			onUnlockAnimationComplete();
	}
}

using UnityEngine;

/// <summary>
/// A lock gate on the map: open once the player has cleared as many quests as it requires.
/// Shown as cleared when open; its LockLine falls away when it opens.
/// </summary>
public class LSLockItem : LSitem {
	public event ItemEvent OnUnlock;

	public int requirement;
	public LockLine lockLine;

	// Open now but closed on the last visit, so the map animates the opening.
	[HideInInspector]
	public bool justUnlocked;

	private string saveId() {
		return "ls_lock_" + gameObject.name;
	}

	private bool _initDone;

	/// <summary>
	/// Before init() (the map's autoplay check) it is read from the progress; after, from the share it took.
	/// </summary>
	public override bool isCleared() {
		if (_initDone) return _state == 2 || justUnlocked;
		return ProgressManager.script.objectiveProgress.numOfClearedObjectives() >= requirement;
	}

	public void init() {
		_initDone = true;
		bool open = ProgressManager.script.objectiveProgress.takeObjectivesForLock(requirement);
		justUnlocked = open && !SaveDataManager.getSystem().getBoolean(saveId());
		SaveDataManager.getSystem().setBoolean(saveId(), open);
		// A gate that just opened stays shut until the map's unlock animation opens it.
		if (open && !justUnlocked) {
			unlockItem();
		} else {
			lockItem();
		}
	}

	public override void unlockItem() {
		if (_state == 2) return;
		_state = 2;
		icon.color = LevelSelector.script.clearedColor;
		lockLine.Hide();
		if (justUnlocked && OnUnlock != null)
			OnUnlock();
	}
}

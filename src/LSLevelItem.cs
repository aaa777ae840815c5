using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class LSLevelItem : LSitem, IPointerClickHandler {
	public delegate void ClickEvent(LSLevelItem item);
	public event ClickEvent onClick;

	// Shown once every quest of the level is cleared.
	public GameObject allClearedMark;

	private string _sceneName;
	private int _levelId;

	public void setSceneName(string sceneName) {
		_sceneName = sceneName;
		_levelId = Levels.script.getIdForLevel(sceneName);
	}

	public int getLevelId() {
		return _levelId;
	}

	public void init() {
		setLinkLineColor(false);
	}

	/// <summary>
	/// Unlocks the level in the saved progress too, so the map and the progress agree.
	/// </summary>
	public override void unlockItem() {
		base.unlockItem();
		if (!ProgressManager.script.levelProgress.isLevelUnlocked(_levelId))
			ProgressManager.script.levelProgress.unlockLevel(_levelId);
	}

	/// <summary>
	/// A cleared level opens the levels after it, and those behind the open lock gates after it.
	/// </summary>
	public void clearItem() {
		_state = 2;
		icon.color = LevelSelector.script.clearedColor;
		unlockFollowing(this);
	}

	private static void unlockFollowing(LSitem from) {
		foreach (LSitem item in from.linkedItems) {
			if (!(item is LSLockItem)) {
				item.unlockItem();
			} else if (item.isCleared()) {
				unlockFollowing(item);
			}
		}
	}

	public bool isAllObjectivesCleared() {
		foreach (ObjectiveDTO quest in getQuests().list) {
			if (!ProgressManager.script.objectiveProgress.isObjectiveCleared(_levelId, quest.id)) return false;
		}
		return true;
	}

	public void allObjectivesCleared() {
		allClearedMark.SetActive(true);
	}

	private ObjectiveCollection getQuests() {
		ObjectiveCollection all = PersistentData.getCollection("ObjectiveCollection") as ObjectiveCollection;
		return all.getCollectionBySceneName(_sceneName);
	}

	public void gotoLevel() {
		OverlayLevelInfo info = OverlayManager.script.GetOverlay<OverlayLevelInfo>();
		info.SetLevelId(_levelId);
		LevelInfoCollection levels = PersistentData.getCollection("LevelInfoCollection") as LevelInfoCollection;
		info.SetLevelDTO(_levelId + 1, levels.getItemById(_sceneName, "LevelInfo"));
		info.SetObjectives(getQuests());
		OverlayManager.script.AddOverlay(info);
	}

	public void doPunchScaleAnimation() {
		transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0), 0.3f, 10, 1);
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (onClick != null)
			onClick(this);
	}
}

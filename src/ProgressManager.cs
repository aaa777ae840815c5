using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level and quest progress, kept through the save system so it survives a restart.
/// </summary>
public class ProgressManager : Manager<ProgressManager> {
	public delegate void ProgressEvent (ProgressDto dto);

	public LevelProgress levelProgress = new LevelProgress();
	public ObjectiveProgress objectiveProgress = new ObjectiveProgress();

	public override void Awake () {
		base.Awake();
		// When saved data from two places meet, the higher level progress and a cleared quest win.
		SaveDataManager.getSystem().rules.addRule(new RuleIntHighOverLow(LevelProgress.SAVE_PREFIX));
		SaveDataManager.getSystem().rules.addRule(new RuleTrueOverFalse(ObjectiveProgress.SAVE_PREFIX));
		// With its rules in place the save system may sync; quests merged from the cloud are then shown.
		SaveDataManager.getSystem().onSync += objectiveProgress.onSynced;
		SaveDataManager.getSystem().init();
	}

	public void resetProgress () {
		levelProgress.reset();
		objectiveProgress.reset();
	}

	/// <summary>
	/// Per level 0 locked, 1 unlocked, 2 completed.
	/// </summary>
	public class LevelProgress {
		public const string SAVE_PREFIX = "level_progress_";
		private const string SELECTOR_SAVE_ID = "level_selector_progress";

		public event ProgressEvent onLocked;
		public event ProgressEvent onUnlock;

		private int getProgress (int id) {
			// The first level is always open.
			return Mathf.Max(SaveDataManager.getSystem().getInt(SAVE_PREFIX + id), id == 0 ? 1 : 0);
		}

		public void unlockLevel (int id) {
			if (getProgress(id) > 0) {
				return;
			}

			SaveDataManager.getSystem().setInt(SAVE_PREFIX + id, 1);
			if (onUnlock != null) {
				onUnlock(new ProgressDto(id, 1));
			}
		}

		/// <summary>
		/// Also recorded for the map, which animates what the level opens on its next visit.
		/// </summary>
		public void completeLevel (int id) {
			SaveDataManager.getSystem().setInt(SAVE_PREFIX + id, 2);
			SaveDataManager.getSystem().setDictionaryValue(SELECTOR_SAVE_ID, id.ToString(), "2");
		}

		public bool isLevelUnlocked (int id) {
			return getProgress(id) >= 1;
		}

		public bool isLevelCompleted (int id) {
			return getProgress(id) == 2;
		}

		public int numOfUnlockedLevels () {
			var count = 0;
			for (var i = 0; Levels.script.getSceneNameByLevelId(i) != string.Empty; i++) {
				if (isLevelUnlocked(i)) {
					count++;
				}
			}

			return count;
		}

		public Dictionary<string, string> getLevelSelectorProgress () {
			return SaveDataManager.getSystem().getDictionary(SELECTOR_SAVE_ID);
		}

		public void clearLevelSelectorProgress () {
			SaveDataManager.getSystem().setDictionary(SELECTOR_SAVE_ID, new Dictionary<string, string>());
		}

		public void reset () {
			for (var i = 0; Levels.script.getSceneNameByLevelId(i) != string.Empty; i++) {
				var wasUnlocked = isLevelUnlocked(i);
				var wasCompleted = isLevelCompleted(i);
				SaveDataManager.getSystem().setInt(SAVE_PREFIX + i, 0);
				if (wasUnlocked && !isLevelUnlocked(i) && onLocked != null) {
					onLocked(new ProgressDto(i, 0));
				} else if (wasCompleted && onUnlock != null) {
					// The first level stays open, so the map shows it unlocked again.
					onUnlock(new ProgressDto(i, 1));
				}
			}

			clearLevelSelectorProgress();
		}
	}

	/// <summary>
	/// Cleared quests, keyed by level id and objective id; the quest data lists which exist.
	/// </summary>
	public class ObjectiveProgress {
		public const string SAVE_PREFIX = "objective_cleared_";

		public event ProgressEvent onObjectiveUpdated;

		private ObjectiveCollection _quests;
		// Cleared quests that the lock gates took on this visit of the map.
		private int _takenByLocks;

		public bool isObjectiveCleared (int levelId, string objectiveId) {
			return SaveDataManager.getSystem().getBoolean(SAVE_PREFIX + levelId + "_" + objectiveId);
		}

		public void clearObjective (int levelId, string objectiveId) {
			SaveDataManager.getSystem().setBoolean(SAVE_PREFIX + levelId + "_" + objectiveId, true);
			if (onObjectiveUpdated != null) {
				onObjectiveUpdated(new ProgressDto(levelId, 1));
			}
		}

		public int numOfClearedObjectives () {
			return countCleared(null);
		}

		public int GetNumberOfCompletedObjectives () {
			return countCleared(Application.loadedLevelName);
		}

		public void onSynced () {
			if (onObjectiveUpdated != null) {
				onObjectiveUpdated(new ProgressDto(-1, 0));
			}
		}

		public void clearLocks () {
			_takenByLocks = 0;
		}

		/// <summary>
		/// A lock gate takes its share of the cleared quests not taken by the gates before it;
		/// false, and nothing taken, when too few are left.
		/// </summary>
		public bool takeObjectivesForLock (int amount) {
			if (numOfClearedObjectives() - _takenByLocks < amount) {
				return false;
			}

			_takenByLocks += amount;
			return true;
		}

		public void reset () {
			foreach (var quest in getQuests()) {
				SaveDataManager.getSystem().setBoolean(SAVE_PREFIX + Levels.script.getIdForLevel(quest.sceneName) + "_" + quest.id, false);
			}

			clearLocks();
			if (onObjectiveUpdated != null) {
				onObjectiveUpdated(new ProgressDto(-1, 0));
			}
		}

		private List<ObjectiveDTO> getQuests () {
			if (_quests == null) {
				_quests = PersistentData.getCollection("ObjectiveCollection") as ObjectiveCollection;
			}

			return _quests.list;
		}

		// The cleared quests of one scene, or of all levels when sceneName is null.
		private int countCleared (string sceneName) {
			var count = 0;
			foreach (var quest in getQuests()) {
				if ((sceneName == null || quest.sceneName == sceneName) && isObjectiveCleared(Levels.script.getIdForLevel(quest.sceneName), quest.id)) {
					count++;
				}
			}

			return count;
		}
	}
}

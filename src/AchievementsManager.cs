using UnityEngine;

/// <summary>
/// Desktop achievements: there is no platform service, so the highest progress per id is kept in
/// saved data and a rise is logged.
/// </summary>
public class AchievementsManager : AchievementsManagerAbstract {
	private const string SAVE_PREFIX = "achievement_";

	public override void SetAchievementProgress (string id, int percent) {
		if (percent <= SaveDataManager.getSystem().getInt(SAVE_PREFIX + id)) {
			return;
		}

		SaveDataManager.getSystem().setInt(SAVE_PREFIX + id, percent);
		Debug.Log("[Achievements] " + id + " " + percent + "%");
	}
}

/// <summary>
/// The base reports nothing; a platform subclass overrides it, as AbstractSaveDataSystem is split.
/// </summary>
public class AchievementsManagerAbstract : ManagerNative<AchievementsManager, AchievementsManagerAbstract> {
	public virtual void SetAchievementProgress (string id, int percent) {

	}
}

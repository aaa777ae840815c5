/// <summary>
/// What every platform's achievements do; each platform's subclass reports them, as AbstractSaveDataSystem is split.
/// </summary>
public abstract class AchievementsManagerAbstract : ManagerNative<AchievementsManager, AchievementsManagerAbstract> {
	public abstract void SetAchievementProgress (string id, int percent);
}

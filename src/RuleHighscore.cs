/// <summary>
/// Float highscore rule: takes the larger of old and new, or the only one present, and passes it to
/// setFloatIfHigher, so the stored value can still win; old 12.5 and new 9 send 12.5, and both null
/// does nothing.
/// </summary>
public class RuleHighscore : AbstractResolveConflictRule {

	public RuleHighscore (string startsWith) : base (startsWith) {}
	
	public override void saveResolvedValue (ConflictData data, AbstractSaveDataSystem system) {
		float? newFloat = (float?)data.newValue;
		float? oldFloat = (float?)data.oldValue;
		if (newFloat == null && oldFloat == null) {
			return;
		}
		
		if (oldFloat == null && newFloat != null) {
			system.setFloatIfHigher(data.key, (float)newFloat);
			fireOnRuleApplied();
		}
		
		if (newFloat == null && oldFloat != null) {
			system.setFloatIfHigher(data.key, (float)oldFloat);
			fireOnRuleApplied();
		}
		
		if (newFloat != null && oldFloat != null) {
			system.setFloatIfHigher(data.key, newFloat > oldFloat ? (float)newFloat : (float)oldFloat);
			fireOnRuleApplied();
		}
	}	
}

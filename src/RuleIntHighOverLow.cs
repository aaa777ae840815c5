/// <summary>
/// Int version of the highscore rule: the larger of old and new, or the only one present, goes to
/// setIntIfHigher, so old 3 and new 8 send 8; both null does nothing.
/// </summary>
public class RuleIntHighOverLow : AbstractResolveConflictRule {

	public RuleIntHighOverLow (string startsWith) : base (startsWith) {}
	
	public override void saveResolvedValue (ConflictData data, AbstractSaveDataSystem system) {
		int? newInt = (int?)data.newValue;
		int? oldInt = (int?)data.oldValue;
		if (newInt == null && oldInt == null) {
			return;
		}
		
		if (oldInt == null && newInt != null) {
			system.setIntIfHigher(data.key, (int)newInt);
			fireOnRuleApplied();
		}
		
		if (newInt == null && oldInt != null) {
			system.setIntIfHigher(data.key, (int)oldInt);
			fireOnRuleApplied();
		}
		
		if (newInt != null && oldInt != null) {
			system.setIntIfHigher(data.key, newInt > oldInt ? (int)newInt : (int)oldInt);
			fireOnRuleApplied();
		}
	}	
}

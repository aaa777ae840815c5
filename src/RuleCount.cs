/// <summary>
/// Writes the larger of the old and new int with setInt, or whichever one exists, so old 4 and new
/// 7 write 7; when both are null nothing is written, and each write fires onRuleApplied.
/// </summary>
public class RuleCount : AbstractResolveConflictRule {

	public RuleCount (string startsWith) : base (startsWith) {}
	
	public override void saveResolvedValue (ConflictData data, AbstractSaveDataSystem system) {
		int? newInt = (int?)data.newValue;
		int? oldInt = (int?)data.oldValue;
		if (newInt == null && oldInt == null) {
			return;
		}

		if (oldInt == null && newInt != null) {
			system.setInt(data.key, (int)newInt);
			fireOnRuleApplied();
		}

		if (newInt == null && oldInt != null) {
			system.setInt(data.key, (int)oldInt);
			fireOnRuleApplied();
		}
		
		if (newInt != null && oldInt != null) {
			system.setInt(data.key, newInt > oldInt ? (int)newInt : (int)oldInt);
			fireOnRuleApplied();
		}
	}
	
}

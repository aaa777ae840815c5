/// <summary>
/// Only ever writes true: if either value is an int, a new value of 1 sets true; otherwise a new
/// bool true does; anything else leaves the stored value alone.
/// </summary>
public class RuleTrueOverFalse : AbstractResolveConflictRule {

	public RuleTrueOverFalse (string startsWith) : base (startsWith) {}
	
	public override void saveResolvedValue (ConflictData data, AbstractSaveDataSystem system) {
		if (data.newValue is int || data.oldValue is int) {
			int? newInt = (int?)data.newValue;
			if (newInt == 1) {
				system.setBoolean(data.key, true);
				fireOnRuleApplied();
			}
		} else {
			bool? newBool = (bool?)data.newValue;
			if (newBool == true) {
				system.setBoolean(data.key, true);
				fireOnRuleApplied();
			}
		}
	}	
}

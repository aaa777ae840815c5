/// <summary>
/// Claims its prefix but writes nothing and fires no event.
/// </summary>
public class RuleIgnore : AbstractResolveConflictRule {

	public RuleIgnore (string startsWith) : base (startsWith) {}
	
	public override void saveResolvedValue (ConflictData data, AbstractSaveDataSystem system) {
	}
	
	
}

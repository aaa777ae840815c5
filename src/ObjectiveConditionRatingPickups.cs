/// <summary>
/// Pickup condition: the ratio is collected pickups over _totalPickups, so 2 of 3 gives about
/// 0.667, and the progress text reads "2/3".
/// </summary>
public class ObjectiveConditionRatingPickups : ObjectiveCondition {
	public int _totalPickups = 3;
	
	public override string getConditionId () {
		return "pickups";
	}
	
	protected override float getCompletionRatio () {
		return 1.0f / _totalPickups * Character.script.pickups;
	}

	public override string getInLevelProgressString () {
		return Character.script.pickups +  "/" + _totalPickups;
	}

	public override bool canRealtimeValidate () {
		return true;
	}
}

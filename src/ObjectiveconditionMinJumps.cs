/// <summary>
/// Jump condition: the ratio goes from 0 to 1 once Character.script.jumps reaches minJumps, and the
/// progress text passes the count through MathUtils.limitIntToMax.
/// </summary>
public class ObjectiveConditionMinJumps : ObjectiveCondition
{
	public int minJumps = 3;
	
	public override string getConditionId () {
		return "minjumps";
	}
	
	protected override float getCompletionRatio () {
		return Character.script.jumps >= minJumps ? 1.0f : 0.0f;
	}

	public override string getInLevelProgressString () {
		return MathUtils.limitIntToMax(Character.script.jumps, minJumps) + "/" + minJumps;
	}

	public override bool canRealtimeValidate () {
		return true;
	}
}

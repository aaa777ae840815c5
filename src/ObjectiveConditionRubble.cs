/*
 * Rubble condition: Awake counts the objects tagged "rubble", and the condition completes only
 * when none of them remain.
 */
using UnityEngine;

public class ObjectiveConditionRubble : ObjectiveCondition 
{
	private int _numberOfRubble;

	
	private void Awake () {
		_numberOfRubble = getCurrNumberOfRubble ();
	}
	
	public override string getConditionId () {
		return "rubble";
	}
	
	protected override float getCompletionRatio () {
		return getCurrNumberOfRubble () < 1 ? 1.0f : 0.0f;
	}

	public override string getInLevelProgressString () {
		// Shows cleared over initial count: 5 at Awake with 2 left reads "3/5".
		return (_numberOfRubble - getCurrNumberOfRubble ()) + "/" + _numberOfRubble;
	}

	private int getCurrNumberOfRubble () {
		return GameObject.FindGameObjectsWithTag ("rubble").Length;
	}

	public override bool canRealtimeValidate () {
		return true;
	}
}

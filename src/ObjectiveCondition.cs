using UnityEngine;

/// <summary>
/// One condition of the Objective on the same object; it is met when its ratio reaches 1.
/// </summary>
public abstract class ObjectiveCondition : MonoBehaviour {
	public abstract string getConditionId();

	protected abstract float getCompletionRatio();

	public float completionRatio() {
		return getCompletionRatio();
	}

	/// <summary>
	/// None of the present conditions can be lost during a level.
	/// </summary>
	public virtual bool isFailed() {
		return false;
	}

	/// <summary>
	/// Whether the condition may be checked while playing, rather than only when the level ends.
	/// </summary>
	public virtual bool canRealtimeValidate() {
		return false;
	}

	public abstract string getInLevelProgressString();
}

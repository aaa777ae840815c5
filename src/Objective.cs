/*
 * Represents one level objective as a component whose sibling ObjectiveCondition components decide
 * its state. The conditions are collected once and cached. Completion needs every condition at
 * ratio 1, failure needs any one failed condition, and progress averages the condition ratios.
 * Before saving, the objective stores its derived id and copies its name and description from
 * ObjectivesDescriptions.
 */
using System.Collections.Generic;
using UnityEngine;

public class Objective : PersistentData {
	
	public string objectiveName;
	public string objectiveDescription;
	
	public int coinReward = 50;
	public int coinRewardOnRepeat = 10;

	private List<ObjectiveCondition> _conditions;
	/// <summary>
	/// This placeholder makes getId build the id from the conditions on first use.
	/// </summary>
	private string _id = "unique_id_for_level";

	public override void onBeforeSave () {
		id = getId ();
		var dto = ObjectivesDescriptions.getInstance().getDescriptionFromOjective(this);
		if (dto != null) {
			objectiveName = dto.nameReplaced;
			objectiveDescription = dto.descriptionReplaced;
		}
	}

	public string getId () {
		// Conditions with ids "pickups" and "rubble" give "pickups_rubble"; with no conditions the
		// id stays empty and is rebuilt on every call.
		if (string.IsNullOrEmpty (_id) || _id == "unique_id_for_level") {
			var numConditions = getConditions().Count;
			_id = string.Empty;
			for (var i = 0; i < numConditions; i++) {
				_id += getConditions()[i].getConditionId();

				if (i != numConditions - 1) {
					_id += "_";
				}
			}
		}

		return _id;
	}
	
	public bool isCompleted () {
		var conditions = getConditions ();
		var numConditions = conditions.Count;
		for (var i = 0; i < numConditions; i++) {
			var condition = conditions[i];
			if (condition.completionRatio () < 1) {
				return false;
			}
		}
		
		return true;
	}

	public bool isFailed () {
		var conditions = getConditions ();
		var numConditions = conditions.Count;
		for (var i = 0; i < numConditions; i++) {
			var condition = conditions[i];
			if (condition.isFailed ()) {
				return true;
			}
		}
		
		return false;
	}
	
	public bool canRealtimeValidate () {
		var conditions = getConditions ();
		var numConditions = conditions.Count;
		for (var i = 0; i < numConditions; i++) {
			if (!conditions[i].canRealtimeValidate()) {
				return false;
			}
		}
		
		return true;
	}
	
	public float getCompletedRatio () {
		var conditions = getConditions ();
		var numConditions = conditions.Count;
		var numCompleted = 0.0f;
		for (var i = 0; i < numConditions; i++) {
			var condition = conditions[i];
			numCompleted += condition.completionRatio();
		}
		
		// Averages the ratios: two conditions at 1.0 and 0.5 give 1/2 * 1.5 = 0.75.
		return 1.0f / numConditions * numCompleted;
	}
	
	public List<ObjectiveCondition> getConditions () {
		if (_conditions != null) {
			return _conditions;
		}
		
		// Only conditions on this same GameObject count, and ones added after the first call are
		// not seen.
		var conditions = gameObject.GetComponents<ObjectiveCondition>();
		_conditions = new List<ObjectiveCondition>();
		var count = conditions.Length;
		for (var i = 0; i < count; i++) {
			_conditions.Add (conditions[i]);
		}
		
		return _conditions;
	}
}

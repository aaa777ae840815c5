using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The names and texts of objectives, found by their conditions' ids. "{id}" in a text stands for
/// the target of the condition with that id.
/// </summary>
public class ObjectivesDescriptions {
	private static ObjectivesDescriptions _instance;

	private List<ObjectiveDescription> _descriptions = new List<ObjectiveDescription> {
		new ObjectiveDescription(new[] { "minjumps" }, "Hopper", "Jump at least {minjumps} times"),
		new ObjectiveDescription(new[] { "pickups" }, "Collector", "Collect {pickups} stones"),
		new ObjectiveDescription(new[] { "rubble" }, "Demolisher", "Break all the rubble"),
		new ObjectiveDescription(new[] { "minjumps", "pickups" }, "Busy bee", "Jump at least {minjumps} times and collect {pickups} stones")
	};

	public static ObjectivesDescriptions getInstance() {
		if(_instance == null) {
			_instance = new ObjectivesDescriptions();
		}

		return _instance;
	}

	/// <summary>
	/// A copy of the description whose ids are the objective's condition ids (in any order), with
	/// its name and text filled in, or null when there is none.
	/// </summary>
	public ObjectiveDescription getDescriptionFromOjective(Objective objective) {
		List<ObjectiveCondition> conditions = objective.getConditions();
		List<string> ids = conditions.Select(c => c.getConditionId()).OrderBy(id => id).ToList();

		foreach(ObjectiveDescription d in _descriptions) {
			if(!d.id.OrderBy(id => id).SequenceEqual(ids)) {
				continue;
			}

			ObjectiveDescription ret = new ObjectiveDescription(d.id, d.name, d.description);
			ret.nameReplaced = d.name;
			ret.descriptionReplaced = d.description;
			foreach(ObjectiveCondition c in conditions) {
				ret.nameReplaced = ret.nameReplaced.Replace("{" + c.getConditionId() + "}", getTarget(c));
				ret.descriptionReplaced = ret.descriptionReplaced.Replace("{" + c.getConditionId() + "}", getTarget(c));
			}

			return ret;
		}

		return null;
	}

	private static string getTarget(ObjectiveCondition condition) {
		if(condition is ObjectiveConditionMinJumps) {
			return ((ObjectiveConditionMinJumps)condition).minJumps.ToString();
		}

		if(condition is ObjectiveConditionRatingPickups) {
			return ((ObjectiveConditionRatingPickups)condition)._totalPickups.ToString();
		}

		return string.Empty;
	}
}

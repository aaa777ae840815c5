using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the quests completed in this play one by one, each for timePerObjective or until a click
/// skips it, then raises onObjectivesShown.
/// </summary>
public class ObjectivesScreen : MonoBehaviour {
	public delegate void ObjectivesEvent();
	public event ObjectivesEvent onObjectivesShown;

	public Text title;
	public Text description;
	public float timePerObjective = 2f;

	private List<Objective> _objectives;
	private int _index;

	/// <summary>
	/// Read before the level saves them, as GetAllCompletedObjectives leaves out saved quests.
	/// </summary>
	public void ShowCompletedObjectives() {
		_objectives = IlliObjectives.script.GetAllCompletedObjectives();
		_index = -1;
		SkipToNextObjective();
	}

	public void SkipToNextObjective() {
		CancelInvoke("SkipToNextObjective");
		_index++;
		if (_index >= _objectives.Count) {
			if (onObjectivesShown != null)
				onObjectivesShown();
			return;
		}

		Objective objective = _objectives[_index];
		title.text = objective.objectiveName;
		description.text = objective.objectiveDescription;
		foreach (Graphic graphic in new Graphic[] { title, description }) {
			Color c = graphic.color;
			c.a = 0;
			graphic.color = c;
			graphic.DOFade(1, 0.3f);
		}
		Invoke("SkipToNextObjective", timePerObjective);
	}
}

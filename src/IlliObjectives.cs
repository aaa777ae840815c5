/*
 * Stores objective completion per level by turning the scene name into a level id through
 * Levels.script. It then reads or writes that id in ProgressManager's objective progress.
 */
using UnityEngine;
using Metrics;

public class IlliObjectives : Objectives
{
	public static IlliObjectives script;
	public override void Awake ()
	{
		base.Awake ();
		// Set after the base Awake so other code can reach this instance statically.
		script = this;
	}
	public override void Start ()
	{
		base.Start ();
	}

	#region implemented abstract members of Objectives
	protected override bool isObjectiveSavedAsCompleted (string sceneName, string objectiveId)
	{
		int levelId = Levels.script.getIdForLevel(sceneName);
		return ProgressManager.script.objectiveProgress.isObjectiveCleared(levelId, objectiveId);
	}
	protected override void saveObjectiveAsCompleted (string sceneName, string objectiveId)
	{
		int levelId = Levels.script.getIdForLevel(sceneName);
		ProgressManager.script.objectiveProgress.clearObjective(levelId, objectiveId);
	}


	#endregion
}

/*
 * Tracks the objectives found on this GameObject and its children for the loaded scene. Awake sets
 * the static scriptParent and caches the objectives. Start records which objectives were already
 * saved as completed. When some unsaved objectives can be checked live, Start also polls them
 * every 0.2 seconds and raises onObjectiveCompleted once for each. Saving goes through two virtual
 * hooks whose base versions report nothing saved and store nothing, so a subclass has to supply
 * persistence. MarkCompletedObjectivesAsCompleted writes each newly met objective through those
 * hooks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Objectives : MonoBehaviour {
	public delegate void ObjectiveEvent(Objective objective);
	public static Objectives scriptParent;

	[HideInInspector] public List<Objective> objectives = new List<Objective>();
	/// <summary>
	/// Filled in Start, so wasObjectiveCompletedOnForehand needs Start to have run.
	/// </summary>
	[HideInInspector] public List<Objective> objectivesCompletedOnForehand;
	public event ObjectiveEvent onObjectiveCompleted;
	
	/// <summary>
	/// Unsaved, live-checkable objectives still waiting to complete; each is removed as soon as it
	/// completes.
	/// </summary>
	private List<Objective> _objectivesToCalculateRuntime;
	private List<Objective> _allObjectives;

	public virtual void Awake () {
		scriptParent = this;
		objectives = getAllObjectives ();
	}

	public virtual void Start () {
		objectivesCompletedOnForehand = getObjectivesCompletedOnForehand ();
		_objectivesToCalculateRuntime = getNeverCompletedObjectives (true);

		if (_objectivesToCalculateRuntime.Count > 0) {
			// First check after 0.2 s, then every 0.2 s; no polling starts when no objective
			// qualifies.
			InvokeRepeating("customUpdate", 0.2f, 0.2f);
		}
	}

	private List<Objective> getObjectivesCompletedOnForehand () {
		var ret = new List<Objective> ();
		var objs = objectives;
		var numObjs = objs.Count;
		for (var i = 0; i < numObjs; i++) {
			var obj = objs[i];
			if (isObjectiveSavedAsCompleted(Application.loadedLevelName, obj.getId())) {
				ret.Add (obj);
			}
		}

		return ret;
	}

	public bool wasObjectiveCompletedOnForehand (Objective target) {
		return objectivesCompletedOnForehand.IndexOf (target) != -1;
	}

	private void customUpdate () {
		determineRealtimeCompletedObjectives ();
	}
	
	private void determineRealtimeCompletedObjectives () {
		var numObjs = _objectivesToCalculateRuntime.Count;
		for (var i = 0; i < numObjs; i++) {
			var obj = _objectivesToCalculateRuntime[i];
			if (obj.isCompleted()) {
				// Removing the entry and stepping i back keeps the next entry from being skipped,
				// and because the entry is gone, the event fires only once per objective.
				_objectivesToCalculateRuntime.RemoveAt(i);
				numObjs--;
				i--;

				if (onObjectiveCompleted != null) {
					onObjectiveCompleted(obj);
				}
			} 
		}
	}
	
	private List<Objective> getNeverCompletedObjectives (bool onlyRealtimeValidatable = false) {
		var ret = new List<Objective>();
		
		var objs = objectives;
		var numObjs = objs.Count;
		for (var i = 0; i < numObjs; i++) {
			var obj = objs[i];
			if (onlyRealtimeValidatable && !obj.canRealtimeValidate()) {
				continue;
			}
			
			if (!isObjectiveSavedAsCompleted(Application.loadedLevelName, obj.getId())) {
				ret.Add(obj);
			}
		}

		return ret;
	}

	public List<Objective> GetAllCompletedObjectives () {
		var ret = new List<Objective>();
		// Reads the cached list directly, so this relies on Awake or getAllObjectives having
		// filled it.
		foreach (Objective obj in _allObjectives) {
			if (obj.isCompleted()  && !isObjectiveSavedAsCompleted(Application.loadedLevelName, obj.getId())) {
				ret.Add(obj);
			}
		}
		
		return ret;
	}
	
	public void MarkCompletedObjectivesAsCompleted () {
		var objs = getNeverCompletedObjectives ();
		var numObjs = objs.Count;
		for (var i = 0; i < numObjs; i++) {
			var obj = objs[i];
			if (obj.isCompleted()) {
				saveObjectiveAsCompleted(Application.loadedLevelName, obj.getId());
			}
		}
	}
	
	public float getTotalCompletetionRatio () {
		var objs = getAllObjectives ();
		var numTotalObjs = objs.Count;
		var numCompletedObjs = 0;
		for (var i = 0; i < numTotalObjs; i++) {
			var obj = objs[i];
			if (obj.isCompleted() || isObjectiveSavedAsCompleted(Application.loadedLevelName, obj.getId())) {
				numCompletedObjs++;
			}
		}
		
		// Counts objectives met now or saved earlier: 3 of 4 gives 0.75.
		return 1.0f / numTotalObjs * numCompletedObjs;
	}
	
	public float getRemainingObjectivesCount () {
		var objs = getAllObjectives ();
		var numTotalObjs = objs.Count;
		var numRemainingObjs = numTotalObjs;
		for (var i = 0; i < numTotalObjs; i++) {
			var obj = objs[i];
			if (obj.isCompleted() || isObjectiveSavedAsCompleted(Application.loadedLevelName, obj.getId())) {
				numRemainingObjs--;
			}
		}
		
		return numRemainingObjs;
	}

	protected virtual bool isObjectiveSavedAsCompleted (string sceneName, string objectiveId) {
		return false;
	}

	protected virtual void saveObjectiveAsCompleted (string sceneName, string objectiveId) {
		
	}
	
	public bool hasObjectiveWithCondition (Type type) {
		var objectives = getAllObjectives ();
		var numObjs = objectives.Count;
		for (var i = 0; i < numObjs; i++) {
			var obj = objectives[i];
			if (obj.GetComponent(type) != null) {
				return true;
			}
		}
		
		return false;
	}
	
	public List<Objective> getAllObjectives () {
		// The cache is reused only when it is non-empty and its first entry has not been
		// destroyed; otherwise it is rebuilt with GetComponentsInChildren.
		if (_allObjectives != null && _allObjectives.Count > 0 && _allObjectives[0] != null) {
			return _allObjectives;
		}
		
		_allObjectives = new List<Objective> ();
		var objs = gameObject.GetComponentsInChildren<Objective>();
		var numObjectives = objs.Length;
		for (var i = 0; i < numObjectives; i++) {
			var objective = objs[i];
			_allObjectives.Add (objective);
		}
		
		return _allObjectives;
	}
}

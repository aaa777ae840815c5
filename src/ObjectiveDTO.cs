/*
 * Serializable record of one objective: its coin rewards, name, description, scene and id.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ObjectiveDTO : PersistentDataEntry{
	public int coinReward;
	public int coinRewardOnRepeat;
	public string objectiveName;
	public string objectiveDescription;
	public string sceneName;
	public string id;
}

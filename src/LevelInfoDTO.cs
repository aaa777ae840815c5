/**
 * LevelInfoDTO.cs 
 * LevelInfoDTO handles data for levels
 */
using System;
using UnityEngine.Events;

/// <summary>
/// A serializable level record. id is a string here, while LevelSelector uses int ids.
/// </summary>
[Serializable]
public class LevelInfoDTO : PersistentDataEntry{

	/**
	 * Name of the level
	 */
	public string levelName;
	/**
	 * Is this level free to play (no coins required to play)
	 */
	public bool isFree;
	/**
	 * A tip to give the play to help them
	 */
	public string tip;
	/**
	 * Is this level a boss level?
	 */
	public bool isBoss;
	/**
	 * The Scene name for the scene this object represents.
	 */
	public string sceneName;
	/**
	 * Id of the level.
	 */
	public string id;

}

using System.Collections.Generic;

/// <summary>
/// The level order: a level's id is its index in the level info data.
/// </summary>
public class Levels : Manager<Levels> {
	private LevelInfoCollection _levels;

	private List<LevelInfoDTO> getLevels () {
		if (_levels == null) {
			_levels = PersistentData.getCollection("LevelInfoCollection") as LevelInfoCollection;
		}

		return _levels.list;
	}

	/// <summary>
	/// -1 for a scene that is no level, such as the level selector.
	/// </summary>
	public int getIdForLevel (string sceneName) {
		return getLevels().FindIndex(level => level.sceneName == sceneName);
	}

	public string getSceneNameByLevelId (int id) {
		var levels = getLevels();
		return id >= 0 && id < levels.Count ? levels[id].sceneName : string.Empty;
	}
}

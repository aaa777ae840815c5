/*
 * Holds level DTOs in a serialized list and finds them by scene name plus id through a dictionary
 * built lazily on the first getItemById call.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelInfoCollection : ScriptableObject {
	public List<LevelInfoDTO> list = new List<LevelInfoDTO>();
	
	/// <summary>
	/// Keyed by sceneName + "_" + id and built only once, so getItemById does not find DTOs added
	/// with addDTO after that.
	/// </summary>
	private Dictionary<string, LevelInfoDTO> _idToItem;

	public void addDTO (LevelInfoDTO dto) {
		list.Add(dto);
	}

	public LevelInfoDTO getItemById (string sceneName, string id) {
		if (_idToItem == null) {
			createIdToItem();
		}
		
		string idWithSceneName = sceneName + "_" + id;
		if (!_idToItem.ContainsKey (idWithSceneName)) {
			return null;
		}
		
		return _idToItem[idWithSceneName];
	}

	/// <summary>
	/// Returns a new collection holding one scene's DTOs in list order; an unknown scene gives an
	/// empty collection.
	/// </summary>
	public LevelInfoCollection getCollectionBySceneName (string sceneName) {
		var ret = CreateInstance("LevelInfoCollection") as LevelInfoCollection;
		var numDTOs = list.Count;
		for (var i = 0; i < numDTOs; i++) {
			var dto = list[i];
			if (dto.sceneName == sceneName) {
				ret.addDTO(dto);
			}
		}
		
		return ret;
	}
	
	private void createIdToItem () {
		_idToItem = new Dictionary<string, LevelInfoDTO>();
		var numItems = list.Count;
		for (var i = 0; i < numItems; i++) {
			var item = list [i];
			var idWithSceneName = item.sceneName + "_" + item.id;
			// When two DTOs share a key, the first one in the list wins.
			if (!_idToItem.ContainsKey(idWithSceneName)) {
				_idToItem.Add(idWithSceneName, item);
			}
		}
	}
}

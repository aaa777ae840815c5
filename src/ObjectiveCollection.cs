/*
 * Holds objective DTOs in a serialized list and finds them by scene name plus id through a
 * dictionary built lazily on first lookup.
 */
using System.Collections.Generic;
using UnityEngine;


public class ObjectiveCollection : ScriptableObject {
	/// <summary>
	/// Keyed by sceneName + "_" + id and filled once, so DTOs added with addDTO after the first
	/// getItemById call stay unindexed.
	/// </summary>
	private Dictionary<string, ObjectiveDTO> _idToItem;
	
	public List<ObjectiveDTO> list = new List<ObjectiveDTO>();

	public void addDTO (ObjectiveDTO dto) {
		list.Add(dto);
	}

	public ObjectiveDTO getItemById (string sceneName, string id) {
		if (_idToItem == null) {
			createIdToItem();
		}
		
		string idWithSceneName = sceneName + "_" + id;
		if (!_idToItem.ContainsKey (idWithSceneName)) {
			return null;
		}
		
		return _idToItem[idWithSceneName];
	}

	public ObjectiveCollection getCollectionBySceneName (string sceneName) {
		var ret = CreateInstance("ObjectiveCollection") as ObjectiveCollection;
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
		_idToItem = new Dictionary<string, ObjectiveDTO>();
		var numItems = list.Count;
		for (var i = 0; i < numItems; i++) {
			var item = list [i];
			var idWithSceneName = item.sceneName + "_" + item.id;
			// When two DTOs share a key, the earlier one in the list wins.
			if (!_idToItem.ContainsKey(idWithSceneName)) {
				_idToItem.Add(idWithSceneName, item);
			}
		}
	}
}

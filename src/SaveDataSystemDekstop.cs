/*
 * Stores save data in Unity PlayerPrefs and saves to disk after every write. init reports
 * readiness straight away. Each dictionary is flattened into one string per id using two delimiter
 * characters, so setDictionaryValue reads, edits and rewrites the whole dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SaveDataSystemDekstop : AbstractSaveDataSystem {
	public const string DICT_ENTRY_DELIMITER = "∂";
	public const string DICT_PAIR_DELIMITER = "ß";
	
	private bool _forget;

	public override void init () {
		base.init();
		// When _forget is set and the game runs in the editor, every PlayerPrefs key is wiped
		// before readiness is reported.
		if (_forget && Application.isEditor) {
			PlayerPrefs.DeleteAll();
		}
		fireOnReady();
	}

	public override void setBoolean (string id, bool value) {
		PlayerPrefs.SetInt(id, value ? 1 : 0);
		PlayerPrefs.Save();
	}

	public override bool getBoolean (string id) {
		return PlayerPrefs.GetInt(id) == 1;
	}

	public override void setFloatIfLower (string id, float value) {
		float stored = getFloat(id);
		// A stored value of zero or below is always replaced, which covers a missing key read back
		// as 0; stored 12.5 is replaced by 10 but kept against 15.
		if (value < stored || stored <= 0) {
			setFloat(id, value);
		}
	}

	public override void setFloatIfHigher (string id, float value) {
		float stored = getFloat(id);
		if (value > stored || stored <= 0) {
			setFloat(id, value);
		}
	}

	public override void setFloat (string id, float value) {
		PlayerPrefs.SetFloat(id, value);
		PlayerPrefs.Save();
	}

	public override float getFloat (string id) {
		return PlayerPrefs.GetFloat(id);
	}

	public override void setIntIfLower (string id, int value) {
		int stored = getInt(id);
		if (value < stored || stored <= 0) {
			setInt(id, value);
		}
	}

	public override void setIntIfHigher (string id, int value) {
		int stored = getInt(id);
		// The same rule for ints: a stored 0 or a missing key takes any value, while a stored 5
		// takes only values above 5.
		if (value > stored || stored <= 0) {
			setInt(id, value);
		}
	}

	public override void setInt (string id, int value) {
		PlayerPrefs.SetInt(id, value);
		PlayerPrefs.Save();
	}

	public override int getInt (string id) {
		return PlayerPrefs.GetInt(id);
	}
	
	public override void setDictionaryValue (string id, string key, string data, bool overwrite = true) {
		var dict = getDictionary(id);
		if (dict.ContainsKey(key)) {
			if (!overwrite) {
				return;
			}
			dict.Remove(key);
		}
		
		dict.Add(key, data);
		
		setDictionary(id, dict);
	}
	
	public override void setDictionary (string id, Dictionary<string, string> data) {
		var serializedData = String.Empty;
		foreach (KeyValuePair<string, string> entry in data) {
			// {"a":"1","b":"2"} builds "aß1∂bß2∂", then the trailing delimiter is cut to give
			// "aß1∂bß2"; keys and values must not contain either delimiter.
			serializedData += entry.Key + DICT_PAIR_DELIMITER + entry.Value + DICT_ENTRY_DELIMITER;
		}
		
		if (serializedData.Length > 0) {
			serializedData = serializedData.Remove(serializedData.Length - 1);
		}
		PlayerPrefs.SetString(id, serializedData);
		PlayerPrefs.Save();
	}

	public override Dictionary<string, string> getDictionary (string id) {
		var ret = new Dictionary<string, string>();
		var serializedData = PlayerPrefs.GetString(id);
		if (string.IsNullOrEmpty(serializedData)) {
			return ret;
		}
		
		// Splits on the first character of each delimiter, reversing the format setDictionary
		// writes.
		var entries = serializedData.Split(DICT_ENTRY_DELIMITER[0]);
		foreach (var entry in entries) {
			var keyPair = entry.Split(DICT_PAIR_DELIMITER[0]);
			ret.Add(keyPair[0], keyPair[1]);
		}
		
		return ret;
	}

	public override void delete (string key) {
		PlayerPrefs.DeleteKey(key);
	}
}

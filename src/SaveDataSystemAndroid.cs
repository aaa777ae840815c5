using System.Collections;
using UnityEngine;

/// <summary>
/// The phone's saver: PlayerPrefs as on the desktop, plus a cloud copy of every bool, int and
/// float. init() merges the cloud's copy through the conflict rules; only then is the copy sent,
/// so a new phone never overwrites the progress kept in the cloud.
/// </summary>
public class SaveDataSystemAndroid : SaveDataSystemDekstop {
	private HastableSerializeAble _cloudCopy = new HastableSerializeAble();
	private bool _synced;

	public override void init () {
		// Ready once synced, not at once as on the desktop.
		CloudSave.load(onCloudLoaded);
	}

	private void onCloudLoaded (string serialized) {
		var cloud = new HastableSerializeAble();
		cloud.setSerialized(serialized);
		foreach (DictionaryEntry entry in cloud.data) {
			if (entry.Value == null) {
				continue;
			}

			var key = (string)entry.Key;
			var phoneValue = getLike(key, entry.Value);
			if (!phoneValue.Equals(entry.Value)) {
				resolveConflict(new ConflictData(key, phoneValue, entry.Value));
			}
			// The merged copy holds what this phone keeps after the rules.
			_cloudCopy.set(key, getLike(key, entry.Value));
		}

		_synced = true;
		CloudSave.save(_cloudCopy.getSerialized());
		fireOnSynced();
		fireOnReady();
	}

	// This phone's value, read with the getter of the cloud value's type.
	private object getLike (string key, object cloudValue) {
		if (cloudValue is bool) {
			return getBoolean(key);
		}
		if (cloudValue is float) {
			return getFloat(key);
		}
		return getInt(key);
	}

	public override void setBoolean (string id, bool value) {
		base.setBoolean(id, value);
		toCloud(id, value);
	}

	public override void setFloat (string id, float value) {
		base.setFloat(id, value);
		toCloud(id, value);
	}

	public override void setInt (string id, int value) {
		base.setInt(id, value);
		toCloud(id, value);
	}

	private void toCloud (string id, object value) {
		_cloudCopy.set(id, value);
		if (_synced) {
			CloudSave.save(_cloudCopy.getSerialized());
		}
	}
}

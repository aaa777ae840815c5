/*
 * Defines the save-data interface the game talks to: typed getters and setters, conditional "if
 * higher or lower" setters, string dictionaries and deletion. Every one of them does nothing or
 * returns a default here until a subclass overrides it. A subclass calls fireOnReady once its
 * storage is usable and fireOnSynced after each sync. It passes conflicting values to
 * resolveConflict, which hands them to the first rule in rules whose prefix matches the key.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using System.Text.RegularExpressions;


public class AbstractSaveDataSystem {
	public delegate void OnReady ();

	public event OnReady onReady;
	public event OnReady onSync;

	/// <summary>
	/// Set only by fireOnReady and never reset, so onReady fires at most once per instance however
	/// often fireOnReady is called.
	/// </summary>
	private bool _isReady;

	public ResolveConflictRules rules = new ResolveConflictRules();

	public AbstractSaveDataSystem () {
		Debug.Log("[SaveDataManager] constructed " + GetType().AssemblyQualifiedName);
	}
	
	public virtual void init () {
		Debug.Log("[SaveDataManager] init(); " + GetType().AssemblyQualifiedName);
	}

	protected void fireOnReady () {
		if (!_isReady) {
			_isReady = true;
			if (onReady != null) {
				onReady ();
			}
		}
	}
	
	protected void fireOnSynced () {
		if (onSync != null) {
			onSync ();
		}
	}

	public bool isReady () {
		return _isReady;
	}
	
	/// <summary>
	/// A key that no rule matches keeps its stored value; a matching rule writes its choice back
	/// through this system's own setters.
	/// </summary>
	protected void resolveConflict (ConflictData data) {
		var rule = rules.getRule(data);
		if (rule != null) {
			rule.saveResolvedValue (data, this);
		}
	}

	public virtual void setBoolean (string id, bool value) {

	}

	public virtual bool getBoolean (string id) {
		return false;
	}

	public virtual void setFloatIfLower (string id, float value) {

	}

	public virtual void setFloatIfHigher (string id, float value) {

	}

	public virtual void setFloat (string id, float value) {

	}

	public virtual float getFloat (string id) {
		return -1;
	}

	public virtual void setIntIfLower (string id, int value) {

	}

	public virtual void setIntIfHigher (string id, int value) {

	}

	public virtual void setInt (string id, int value) {

	}

	public virtual int getInt (string id) {
		return -1;
	}

	public virtual void delete (string key) {

	}

	public virtual void setDictionary (string id, Dictionary<string, string> data) {

	}

	public virtual Dictionary<string, string> getDictionary (string id) {
		return new Dictionary<string, string>();
	}

	public virtual void setDictionaryValue (string id, string key, string data, bool overwrite = true) {
	}
	
	/// <summary>
	/// Lowercases first, then removes every character that is not a letter, digit or underscore, so
	/// "Level-1 Best!" becomes "level1best".
	/// </summary>
	public static string makeGameCenterSafe (string target) {
		return Regex.Replace(target.ToLower(), "[^a-zA-Z0-9_]", "");
	}
}

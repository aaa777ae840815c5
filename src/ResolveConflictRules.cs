/*
 * Decides how a conflicting saved value is written back. Each rule claims keys by prefix.
 * ResolveConflictRules keeps rules in the order they were added, ignores a second rule with a
 * prefix already in use, and returns the first rule whose prefix matches the key.
 */
using System.Collections;
using System.Collections.Generic;


public class AbstractResolveConflictRule {
	public delegate void RuleApplied();
	public event RuleApplied onRuleApplied;
	public string startsWith;

	public AbstractResolveConflictRule (string startsWith) {
		this.startsWith = startsWith;
	}
	
	public bool useRuleIfKey (string key) {
		return key.StartsWith(startsWith);
	}
	
	public virtual void saveResolvedValue (ConflictData data, AbstractSaveDataSystem system) {
		
	}
	
	protected void fireOnRuleApplied () {
		if (onRuleApplied != null) {
			onRuleApplied();
		}
	}
}
/// <summary>
/// Carries the key and both competing values; each rule casts the values to the type it expects.
/// </summary>
public class ConflictData {
    public ConflictData(string key, object oldValue, object newValue)
    {
        this.key = key;
        this.oldValue = oldValue;
        this.newValue = newValue;
    }

    public string key;
	public object oldValue;
	public object newValue;
	
	
}
public class ResolveConflictRules {
	
	private int _numberOfRules;
	private List<AbstractResolveConflictRule> _rules = new List<AbstractResolveConflictRule>();
	private Hashtable _usedRules = new Hashtable();

	public void addRule (AbstractResolveConflictRule rule) {
		if (_usedRules.Contains(rule.startsWith)) {
			return;
		}
	
		_usedRules.Add(rule.startsWith, true);
		_rules.Add(rule);
		_numberOfRules ++;
	}
	
	public AbstractResolveConflictRule getRule (ConflictData data) {
		return getRuleByKey (data.key);
	}
	
	public AbstractResolveConflictRule getRuleByKey (string key) {
		AbstractResolveConflictRule currRule, ruleToUse = null;
		for (int i = 0; i < _numberOfRules; i ++) {
			currRule = _rules[i];
			// The first match wins: if "score" was added before "score_best", the key
			// "score_best_1" goes to the "score" rule, so add narrower prefixes first.
			if (currRule.useRuleIfKey(key)) {
				ruleToUse = currRule;
				break;
			}
		}
		
		return ruleToUse;
	}
}

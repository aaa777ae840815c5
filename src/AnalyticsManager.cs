using UnityEngine;

/// <summary>
/// On desktop there is no analytics service: an event is a log line.
/// </summary>
public class AnalyticsManager : Manager<AnalyticsManager> {
	public void trackEvent (string eventName, float value = 0) {
		Debug.Log("[Analytics] " + eventName + " " + value);
	}

	public static string makeEventNameSafe (string eventName) {
		return AbstractSaveDataSystem.makeGameCenterSafe(eventName);
	}
}

// Stand-in for the Android notification plugin: schedules nothing on a device, keeps the notifications in a list.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Icons and vibration are only stored here; the plugin would show them, and vibrate, on the
/// device.
/// </summary>
public class AndroidNotificationBuilder {
	public int id, delay;
	public string title, message, iconName, largeIcon;
	public bool vibration;

	public AndroidNotificationBuilder(int id, string title, string message, int delay) {
		this.id = id;
		this.title = title;
		this.message = message;
		this.delay = delay;
	}

	public void SetIconName(string name) { iconName = name; }
	public void SetLargeIcon(string name) { largeIcon = name; }
	public void SetVibration(bool on) { vibration = on; }
}

public class AndroidNotificationManager {
	public static AndroidNotificationManager Instance = new AndroidNotificationManager();
	public List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();
	int lastId;

	public int ScheduleLocalNotification(AndroidNotificationBuilder n) {
		n.id = ++lastId;
		scheduled.Add(n);
		Debug.Log("Android notification " + n.id + " scheduled: " + n.title + ": " + n.message + " in " + n.delay + "s");
		return n.id;
	}

	public void CancelLocalNotification(int id, bool clearFromPrefs) { scheduled.RemoveAll(n => n.id == id); }
	public void CancelAllLocalNotifications() { scheduled.Clear(); }
}

// Stand-in for the iOS notification plugin: schedules nothing on a device, keeps the notifications in a list.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Date and sound are only stored here; the plugin would alert the user at that date.
/// </summary>
public class ISN_LocalNotification {
	public int Id { get; internal set; }
	public DateTime date;
	public string message;
	public bool sound;

	public ISN_LocalNotification(DateTime date, string message, bool sound) {
		this.date = date;
		this.message = message;
		this.sound = sound;
	}
}

public class IOSNotificationController {
	public static IOSNotificationController Instance = new IOSNotificationController();
	public List<ISN_LocalNotification> scheduled = new List<ISN_LocalNotification>();
	int lastId;

	public void ScheduleNotification(ISN_LocalNotification n) {
		n.Id = ++lastId;
		scheduled.Add(n);
		Debug.Log("iOS notification " + n.Id + " scheduled: " + n.message + " at " + n.date.ToString("u"));
	}

	public void CancelLocalNotificationById(int id) { scheduled.RemoveAll(n => n.Id == id); }
	public void CancelAllLocalNotifications() { scheduled.Clear(); }
}

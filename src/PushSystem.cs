using System.Collections.Generic;
using UnityEngine;
using System;


public abstract class PushSystem {
	protected Dictionary<int, PushMessageDTO> messages = new Dictionary<int, PushMessageDTO>();


	protected PushSystem () {
	}
	
	public virtual void Create (PushMessageDTO message) {
		messages.Add(message.id, message);
	}
	
	public void Delete (PushMessageDTO message) {
		Delete(message.id);
	}
	
	public virtual void Delete (int id) {
		messages.Remove(id);
	}
	
	public virtual void DeleteAll () {
		messages.Clear();
	}
	
	public virtual Dictionary<int, PushMessageDTO> GetPushMessages () {
		return messages;
	}
	
	public virtual PushMessageDTO GetPushMessageFromId (int id) {
		return messages[id];
	}
}	





public static class LocalPushManager {
	private static PushSystem _instance;
	
	public static PushSystem getSystem () {
		if (_instance != null) return _instance;
		
		#if (UNITY_IOS)
		_instance = new IOSPushSystem();
		#elif (UNITY_ANDROID)
		_instance = new AndroidPushSystem();
		#elif (UNITY_DESKTOP)
		_instance = new DesktopPushSystem();
		#endif
		
		return _instance;
	}
}
public sealed class AndroidPushSystem : PushSystem {

	public override void Create(PushMessageDTO message) {
		var builder = new AndroidNotificationBuilder(0, message.title, message.message, message.delayInSeconds);
		builder.SetIconName("small_pack_icon");
		builder.SetLargeIcon("large_notification_icon");
		builder.SetVibration(true);
		message.id = AndroidNotificationManager.Instance.ScheduleLocalNotification(builder);
		base.Create(message);
	}
	
	public override void Delete(int id) {
		DeleteFromManager(messages[id]);
		base.Delete(id);
	}
	
	public override void DeleteAll() {
		AndroidNotificationManager.Instance.CancelAllLocalNotifications();
		base.DeleteAll();
	} 
	
	private void DeleteFromManager(PushMessageDTO message) {
		AndroidNotificationManager.Instance.CancelLocalNotification(message.id, true);
	}
	
}
public sealed class DesktopPushSystem : PushSystem {

	
	public override void Create(PushMessageDTO message) {
		base.Create(message);
	}
	
	public override void Delete(int id) {
		base.Delete(id);
	}
	
	public override void DeleteAll() {
		base.DeleteAll();
	}
	
}
public class IOSPushSystem : PushSystem {
	private bool _isInitialized;

	public void Initialize () {
		if (IsInitialized()) return;
		_isInitialized = true;
	}

	public bool IsInitialized () {
		return _isInitialized;
	}

	public override void Create (PushMessageDTO message) {
		Initialize();
		var notificationDate = DateTime.Now.AddSeconds(message.delayInSeconds);
		var notification = new ISN_LocalNotification(notificationDate, message.message, true);
		IOSNotificationController.Instance.ScheduleNotification(notification);
		message.id = notification.Id;
		base.Create(message);
	}
	
	public override void Delete(int id) {
		Initialize();
		DeleteFromManager(messages[id]);
		base.Delete(id);
	}
	
	public override void DeleteAll() {
		Initialize();
		IOSNotificationController.Instance.CancelAllLocalNotifications();
		base.DeleteAll();
	}
	
	private void DeleteFromManager (PushMessageDTO message) {
		IOSNotificationController.Instance.CancelLocalNotificationById(message.id);
	}
	
}public class PushMessageDTO {
	public string message;
	public string title;
	public int delayInSeconds;
	public string image;
	public int id;
	
	public string ToString () {
		return "PushMessageDTO:: " +
			"\nMESSAGE: " + message +
			"\nTITLE: " + title +
			"\nDELEAY IN SECONDS: " + delayInSeconds +
			"\nIMAGE: " + image +
			"\nID: " + id +
			"\n";
	}
}

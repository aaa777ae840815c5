/*
 * Schedules one local push notification when the object starts. Previously scheduled ones are
 * cleared through DeleteAll first, then a message picked at random from a fixed list is sent under
 * the object's title.
 */
using UnityEngine;
using System.Collections.Generic;

public class PushAfterTime : MonoBehaviour {

    public float pushHourDelay = 0;
    public string title;
    private string _delayInSeconds;
    private Timer _timer;
    private PushMessageDTO _pushMessage;

    public void Start()
    {
        AddNotification();
    }

    public void AddNotification()
    {
        LocalPushManager.getSystem().DeleteAll();
        List<string> texts = new List<string> { "illi wonders where you went", "More levels await!", "Those goals won\'t get completed on their own", "illi has gone around " + Random.Range(18000, 25000) + " corners while you were gone" };
        _pushMessage = new PushMessageDTO();
        _pushMessage.title = title;
        _pushMessage.message = texts[Random.Range(0, texts.Count)];
        // Converts hours to seconds: a pushHourDelay of 24 gives 24*60*60 = 86400, and the int
        // cast drops any fractional second.
        _pushMessage.delayInSeconds = (int)(pushHourDelay * 60 * 60);
        LocalPushManager.getSystem().Create(_pushMessage);
    }
}

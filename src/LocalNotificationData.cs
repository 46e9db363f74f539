/*
 * Holds the fields of one local notification. GenerateNotification turns the fire date into a
 * millisecond delay and passes it, with alertAction and alertBody, to the Android alarm helper.
 */
using System;
using System.Collections;
using UnityEngine;

public class LocalNotificationData
{
    public string defaultSoundName
    {
		get 
		{
			return string.Empty;
		}
    }

   	public DateTime fireDate;
	public string timeZone;
	public CalendarUnitWrapper repeatInterval;
	public CalendarIdentifierWrapper repeatCalendar;
	public string alertBody;
   	public string alertAction;
	public bool hasAction;
	public string alertLaunchImage;
	public int applicationIconBadgeNumber;
    public string soundName;
    public IDictionary userInfo;

    public void GenerateNotification()
    {
        // Measured against local time, so a fire date already past gives a negative delay.
        var afterDate = this.fireDate - DateTime.Now;
        // Truncates to whole milliseconds: 48 hours becomes 172,800,000, and an int tops out near
        // 24.8 days.
        int milisec = (int)afterDate.TotalMilliseconds;

        LocalNotificationAndroid.Instance.SetNotificationAlarm(
            LocalNotificationAndroid.NotificationIcon.Small, 
            alertAction, 
            alertBody, 
            "cupet_icon",
            milisec);
    }
}

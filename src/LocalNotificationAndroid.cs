/*
 * Lazily created singleton for local notifications on Android, holding Java class names and a
 * field for a Java object.
 */
using UnityEngine;

public class LocalNotificationAndroid  
{
	private const string unityPlayer = "com.unity3d.player.UnityPlayer";
	private const string pellaniaPlugin = "com.pellania.notificationplugin.NotificationAlarmManager";
	private const string currentActivity = "currentActivity";

	private AndroidJavaObject notificationManagerAndroid = null;

	// Kind of icon the alarm shows; passed as the alarm's first argument.
	public static class NotificationIcon
	{
		public const int Small = 0;
	}

	private LocalNotificationAndroid()
    { 
    }

	private static LocalNotificationAndroid instance = null;
	/// <summary>
	/// Builds the single instance on first read; the private constructor leaves this as the only
	/// way to get one.
	/// </summary>
	public static LocalNotificationAndroid Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LocalNotificationAndroid();
            }
            return instance;
        }
    }

	public void SetNotificationAlarm(int id, string title, string message, string iconName, int timeFromCurrentTime)
    {
    }

    public void ClearAll()
    {
    }
}

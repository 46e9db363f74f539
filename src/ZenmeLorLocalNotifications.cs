/*
 * Builds and schedules the game's local notifications through one instance that the static
 * constructor creates. GenerateAllPossibleLocalNotifications turns player credit state and
 * localized labels into a list of delayed messages. DoScheduleAllLocalNotifications sends each one
 * through ScheduleLocalNotification, which wraps it in a LocalNotificationData, hands it to
 * LocalNotifications and adds it to the Notifications list on success. A request made before
 * TextsAreReady is remembered in a flag and replayed once the texts arrive, so labels are not
 * looked up before then.
 */
using FootballManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ZenmeLorLocalNotifications
{
    public enum ZenmeLorNotificationType
    {
        FullCredits,
        PlayGameReminder
    }

    /// <summary>
    /// Describes one candidate notification: its delay from now and the texts and sound used when
    /// it is scheduled.
    /// </summary>
    public class ZenmeLorLocalNotificationData
    {
        public ZenmeLorNotificationType type;
        public TimeSpan afterTime;
        public string actionText;
        public string description;
        public string soundName;

        public ZenmeLorLocalNotificationData(ZenmeLorNotificationType type, TimeSpan afterTime, string actionText, string description, string soundName)
        {
            this.type = type;
            this.afterTime = afterTime;
            this.actionText = actionText;
            this.description = description;
            this.soundName = soundName;
        }
    }
    
    private static readonly ZenmeLorLocalNotifications _instance = null;

    #region Public Methods
    public static ZenmeLorLocalNotifications Instance
    {
        get 
        {
            return _instance;
        }
    } 

    /// <summary>
    /// Returns the live list, not a copy; it grows only through successful scheduling and is not
    /// emptied when notifications are cancelled.
    /// </summary>
    public List<LocalNotificationData> Notifications
    {
        get
        {
            return _notifications;
        }
    }

	#endregion

    #region Private Methods	
    private ZenmeLorLocalNotifications()
    {
    }

    /// <summary>
    /// Runs once before the type is first used, so Instance is set and Init has run before any
    /// caller reads it.
    /// </summary>
    static ZenmeLorLocalNotifications()
    {
        _instance = new ZenmeLorLocalNotifications();
        _instance.Init();
    }
    #endregion

    #region LocalNotificationInitialization

    void Init()
    {

    }

    #endregion
    
    #region Local Notification Functions

    /// <summary>
    /// Schedule a new notification after the specified time.
    /// </summary>
    /// <param name="afterTime">Time from now when to triger the notification.</param>
    /// <param name="alertBody">Description for the alert.</param>
    /// <param name="userInfo">Key value pair with extra data.</param>
    public bool ScheduleLocalNotification(TimeSpan afterTime , string alertAction, string alertBody, IDictionary userInfo = null, bool forceService = true, string soundName = "reward_2-v1.wav")
    {
        return DoScheduleLocalNotification(afterTime, alertAction, alertBody, userInfo, forceService, soundName);
    }

    private bool DoScheduleLocalNotification(TimeSpan afterTime, string alertAction, string alertBody, IDictionary userInfo = null, bool forceService = true, string soundName = "reward_2-v1.wav")
    {
        LocalNotificationData notification = new LocalNotificationData();
        // Uses local time, matching the DateTime.Now subtraction in GenerateNotification, so the
        // delay comes back out unchanged.
        notification.fireDate = DateTime.Now + afterTime;
        notification.hasAction = true;
        notification.alertAction = alertAction;
        notification.alertBody = alertBody;
        notification.userInfo = userInfo;
        notification.soundName = soundName;

        // forceService is not passed on here, so the default true applies whatever the caller
        // gave.
        if (LocalNotifications.ScheduleLocalNotification(notification))
        {
            _notifications.Add(notification);
            return true;
        }

        return false;
    }

    public List<ZenmeLorLocalNotificationData> GenerateAllPossibleLocalNotifications()
    {
        List<ZenmeLorLocalNotificationData> notifications = new List<ZenmeLorLocalNotificationData>();

        // The credits message needs an initialized player; without one, only the 48-hour reminder
        // is returned.
        if (ManagementDataManager.GetInstance().MainPlayer != null)
        {
            if (ManagementDataManager.GetInstance().MainPlayer.Data.IsInitialized)
            {
                // Each credit below 10 adds 900 seconds: 6 credits gives 3600 s, 10 gives 0, and
                // 12 gives -1800.
                int missingSeconds = (10 - ManagementDataManager.GetInstance().MainPlayer.Data.Stats.credits) * 900;

                // Delays under 180 seconds, including zero and negative ones, add no credits
                // notification.
                if (missingSeconds >= 180)
                {
                    string msg = LanguageLabelManager.Instance().GetText("FullCreditsLocalNotification");
                    notifications.Add(new ZenmeLorLocalNotificationData(ZenmeLorNotificationType.FullCredits, TimeSpan.FromSeconds(missingSeconds), LanguageLabelManager.Instance().GetText("LocalNotificationPlay"), msg, "reward_2-v1.wav"));
                }
            }
        }

        // 60 * 60 * 48 = 172,800 seconds; this reminder is added on every call, whatever the
        // player state.
        int seconds = 60 * 60 * 48;
        string reminderMsg = LanguageLabelManager.Instance().GetText("PlayReminderNotification");
        notifications.Add(new ZenmeLorLocalNotificationData(ZenmeLorNotificationType.FullCredits, TimeSpan.FromSeconds(seconds), LanguageLabelManager.Instance().GetText("LocalNotificationPlay"), reminderMsg, "reward_2-v1.wav"));

        return notifications;
    }

    /// <summary>
    /// Set when scheduling is requested before the texts are ready; cleared when the batch actually
    /// runs.
    /// </summary>
    private bool mustScheduleAllNotifications;
    private bool textsAreReady;
    public void ScheduleAllLocalNotifications()
    {
        if (textsAreReady)
        {
            DoScheduleAllLocalNotifications();
        }

        else
        {
            mustScheduleAllNotifications = true;
        }
    }

    private void DoScheduleAllLocalNotifications()
    {
        // Cleared first so that a later TextsAreReady call does not schedule the same batch a
        // second time.
        mustScheduleAllNotifications = false;

        var notifications = GenerateAllPossibleLocalNotifications();

        foreach (var notification in notifications)
        {
            // Each notification gets its own empty dictionary as userInfo.
            IDictionary dict = new Dictionary<string, string>();
            
            // Uses the public method, so each successful schedule is recorded in Notifications;
            // the returned success flag is ignored.
            ScheduleLocalNotification(notification.afterTime, notification.actionText, notification.description, dict, soundName: notification.soundName);
        }
    }

    /// <summary>
    /// Cancels all the scheduled local notifications.
    /// </summary>
    public bool CancelAllLocalNotifications()
    {
        // Always true, since the LocalNotifications call returns true after ClearAll.
        return LocalNotifications.CancelAllLocalNotifications();
    }

    public void TextsAreReady()
    {
        // Once set, later ScheduleAllLocalNotifications calls schedule at once instead of
        // deferring.
        textsAreReady = true;

        if (mustScheduleAllNotifications)
        {
            DoScheduleAllLocalNotifications();
        }
    }
	#endregion
	#region Data

	/// <summary>
	/// Created with the instance during the static constructor, before Init and any scheduling, so
	/// Add never meets a null list.
	/// </summary>
	private List<LocalNotificationData> _notifications = new List<LocalNotificationData>();


	#endregion
}

/*
 * Static entry point for local notifications. Scheduling passes the data straight to its own
 * GenerateNotification, and cancelling all goes to the Android helper's ClearAll. The remaining
 * calls return fixed values.
 */
using System.Collections.Generic;


public static class LocalNotifications
{

    public static bool ScheduleLocalNotification(LocalNotificationData notificationData, bool forceService = true)
    {
        // With forceService false, scheduling depends on the user check, which returns true, so
        // both branches schedule.
        if (!forceService)
        {
            if (!LocationServicesAreEnabledByUser())
            {
                return false;
            }
            else 
            {
                return DoScheduleLocalNotification(notificationData, forceService);
            }
        }
        else 
        {
            return DoScheduleLocalNotification(notificationData, forceService);
        }
    }

    private static bool DoScheduleLocalNotification(LocalNotificationData notificationData, bool forceService = true)
    {
        // Reports success as soon as the alarm call returns; the forceService argument is not read
        // here.
        notificationData.GenerateNotification();
            
        return true;
    }

    public static bool LocationServicesAreEnabledByUser()
    {
        return true;
    }

    public static bool CancelNotification(LocalNotificationData notificationData)
    {
        return false;
    }

    public static bool PresentLocalNotificationNow(LocalNotificationData notificationData)
    {
        return false;
    }

    public static bool CancelAllLocalNotifications()
    {
        LocalNotificationAndroid.Instance.ClearAll();
        return true;
    }

    public static LocalNotificationData[] ReceivedLocalNotifications
    {
        get
        {
            // Builds a new empty list on each read, so callers get an empty array, never null.
            List<LocalNotificationData> locals =new List<LocalNotificationData>();       
            return locals.ToArray();
        }
    }
}

/*
 * Drives a once-per-second callback from Unity's frame loop and saves or reloads the shared timer
 * hub when the app is backgrounded, resumed or closed. The clock survives scene loads and only
 * ticks after StartTimer, and the save and load calls run only while a main player exists.
 */
using System;
using FootballManagement;
using GameLogic;
using UnityEngine;

public class GameClock : MonoBehaviour
{
    float timeVal;
    private Action onUpdate;
    /// <summary>
    /// Starts true, so no ticks are delivered until StartTimer is called.
    /// </summary>
    private bool paused = true;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }


    void Update()
    {
        if (!paused)
        {
            int sec = (int)(timeVal);

            if (sec >= 1)
            {
                // Resetting to 0 drops any fraction past one second, so each tick spans at least
                // one second.
                timeVal = 0;
                onUpdate();
            }
            else
            {
                timeVal += Time.deltaTime;
            }
        }
    }

    public void StartTimer()
    {
       paused = false;
    }
    public void StopTimer()
    {
        StopTimer(true);
    }

    public void StopTimer(bool stop)
    {
        paused = stop;
    }

    public Action OnUpdate
    {
        set { onUpdate = value; }
    }

    void OnApplicationPause(bool inBackground)
    {
        if (ManagementDataManager.GetInstance().MainPlayer != null)
        {
            if (inBackground)
            {
                GameTimerHUB.Instance.Save();
            }
            else
            {
                GameTimerHUB.Instance.Load();
            }

        }
    }

    void OnApplicationQuit()
    {
        if (ManagementDataManager.GetInstance().MainPlayer != null)
        {
            GameTimerHUB.Instance.Save();
        }
    }


}

/*
 * Holds the training watcher components and disables all of them at Start. Each frame it
 * accumulates time with the time scale divided out, and raises UpdateTrainTime with the total at
 * most once per frame when the next period boundary is reached. ResetTimeCounter restarts both the
 * total and the schedule.
 */
using UnityEngine;
using System;

public class TrainingWatchers : MonoBehaviour
{
    [SerializeField]
    public TrainingWatcherComponents trainingWatcherComponents;

    float timeCounter = 0;
    float nextUpdateTime = 0;
    public float period = 0.005f;        

    public event Action<float> UpdateTrainTime = null;

	public float TimeCounter {
		get
        {
            return timeCounter;
        }
	}

    void Start()
    {        
        // Every watcher in trainingWatcherComponents must be assigned, because DisableAll touches
        // each one.
        DisableAll();
    }

    public void DisableAll()
    {
        trainingWatcherComponents.polesTrainingWatcher.enabled = false;
        trainingWatcherComponents.conesTrainingWatcher.enabled = false;
        trainingWatcherComponents.outOfAreaConesTrainingWatcher.enabled = false;
        trainingWatcherComponents.hitAreaWatcher.enabled = false;
        trainingWatcherComponents.trainingPointsWatcher.enabled = false;
    }

    void Update()
    {
        // A time scale of 0 is skipped, which avoids dividing by zero and freezes the counter
        // while paused.
        if (Time.timeScale > 0)
        {
            // Example: deltaTime 0.01 at timeScale 0.5 adds 0.02, the real time of that frame.
            timeCounter += Time.deltaTime/Time.timeScale;
            if (timeCounter >= nextUpdateTime)
            {
                // The boundary advances by one period per frame. With a period of 0.005 and frames
                // of 0.016 it falls behind, and the event fires every frame.
                nextUpdateTime += period;
                if (UpdateTrainTime != null)
                {
                    UpdateTrainTime(timeCounter);                    
                }
            }
        }
    }

    public void ResetTimeCounter()
    {
        timeCounter = 0;
        nextUpdateTime = 0;
    }    
}

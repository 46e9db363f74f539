/*
 * Keeps a running points total for a training attempt and reports success or failure each time
 * EndNotified is called. Setting PointsNeeded marks the watcher initialized, and Reset clears it
 * again. The verdict also depends on the extra kicks tracked by ScheduledEnhancedTraining.
 */
using UnityEngine;
using System;

public class TrainingPointsWatcher : MonoBehaviour 
{
    int pointsCounter = 0;
    /// <summary>
    /// This is the total at the previous EndNotified, used to tell whether points rose since then.
    /// </summary>
    int oldPointsValue = 0;    
    /// <summary>
    /// Only the field default is 50; Reset sets it to 0.
    /// </summary>
    int pointsNeeded = 50;
    bool initialized = false;
    
    public int PointsNeeded
    {
        set
        {
            pointsNeeded = value;
            initialized = true;
        }

        get
        {
            return pointsNeeded;
        }
    }
    [HideInInspector]
    public int priority = 0;

    /// <summary>
    /// Handlers receive the new running total and the points just added.
    /// </summary>
    public event Action<int, int> UpdateTrainPoints = null;
    public event Action<int> OnSuccess = null;
	public event Action OnFailure = null;

    public bool IsInitialized()
    {
        return initialized;
    }

    void Awake()
    {
        this.enabled = false;
    }

    void OnDisable()
    {
        UpdateTrainPoints = null;
        OnSuccess = null;
    }

    /// <summary>
    /// The point value is added as given, so a negative value lowers the total.
    /// </summary>
    public void UpdatePoints(int point)
    {
        pointsCounter += point;
        
        if (UpdateTrainPoints != null)
        {
            UpdateTrainPoints(pointsCounter, point);
        }
    }

    /// <summary>
    /// After Reset, NeededPointsComplete returns false until PointsNeeded is set again.
    /// </summary>
    public void Reset()
    {
		pointsCounter = 0 ;
        pointsNeeded = 0;
        oldPointsValue = 0;
        initialized = false;
    }
    
	/// <summary>
	/// The checks run in order: target reached, then extra kicks used up, then points gained since
	/// the last call.
	/// </summary>
	public void EndNotified()
	{
        if (pointsCounter >= pointsNeeded)
        {
            // Once success is sent, the trainer must not take more chances off the athlete            
            ScheduledEnhancedTraining.Instance.CompleteAllExtraKicks();
            if (OnSuccess != null) OnSuccess(priority);
		}
		else if (ScheduledEnhancedTraining.Instance.ExtraKicksComplete()) 
		{
			if(pointsCounter >= pointsNeeded)
			{
				if (OnSuccess != null) OnSuccess(priority);
			}
			else
			{
				if(OnFailure != null)
				{
					OnFailure();
				}			
			}
        }
        else if (pointsCounter > oldPointsValue)
        {
            if (OnSuccess != null) OnSuccess(priority);
        }
        // The total is stored whichever branch ran, so the next call only compares against points
        // gained after this one.
        oldPointsValue = pointsCounter;
	}
    
	public bool NeededPointsComplete()
	{
        // All three conditions must hold: initialized, target reached, and extra kicks complete.
        if(initialized && pointsCounter >= pointsNeeded && ScheduledEnhancedTraining.Instance.ExtraKicksComplete())
        {
            return true;
        }
        return false;
	}
}

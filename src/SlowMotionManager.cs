/*
 * Lazily created singleton that changes Unity's global time scale and physics step. Slow and Fast
 * scale both from the values captured when the instance was first made, and Normal restores those
 * values. Pause and Resume save and restore whatever was active at the moment of pausing.
 */
using UnityEngine;

public class SlowMotionManager
{
    private static SlowMotionManager instance;

    private float savedTime;
    private float savedPhysicTime;

    private float pausedTime;
    private float pausedPhysicTime;

    private bool isPaused;
    public float timeFactor = 1.0f;

    private SlowMotionManager()
    {
        savedTime = Time.timeScale;
        savedPhysicTime = Time.fixedDeltaTime;
    }

    public float SavedTime
    {
        get { return savedTime; }
    }

    public float SavedPhysicTime
    {
        get { return savedPhysicTime; }
    }

    public static SlowMotionManager GetInstance
    {
        get
        {
            if (instance == null)
                instance = new SlowMotionManager();
            return instance;
        }
    }

    public bool IsPaused
    {
        get { return isPaused; }
    }

    ~SlowMotionManager()
    {
        instance = null;
    }

    public void Slow()
    {
        // With timeFactor 2 and saved values 1 and 0.02, Slow gives timeScale 0.5 and
        // fixedDeltaTime 0.01, and Fast gives 2 and 0.04.
        ModifyTime(1.0f / timeFactor);
        isPaused = false;
    }

    public void Normal()
    {
        Time.timeScale = savedTime;
        Time.fixedDeltaTime = savedPhysicTime;
        isPaused = false;
    }

    public void Pause()
    {
        pausedTime = Time.timeScale;
        pausedPhysicTime = Time.fixedDeltaTime;

        Time.timeScale = 0.0f;
        Time.fixedDeltaTime = 0.0f;
        isPaused = true;
    }

    public void Resume()
    {
        // Resume without a prior Pause restores zeros, since the paused fields start at 0, and a
        // second Pause before Resume saves the zeros the first one set.
        Time.timeScale = pausedTime;
        Time.fixedDeltaTime = pausedPhysicTime;
        isPaused = false;
    }

    public void Fast()
    {
        ModifyTime(timeFactor);
        isPaused = false;
    }

    private void ModifyTime(float factor)
    {
        Time.timeScale = savedTime * factor;
        Time.fixedDeltaTime =  savedPhysicTime * factor;
        isPaused = false;
    }
}

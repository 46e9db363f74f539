using UnityEngine;
using System;

public class EnhancedTrainingInfo : TrainingInfo
{
    [Serializable]
    public enum ExtraShootType
    {
        NOEXTRASHOOT,
        EXTRATIME,
        EXTRAKICK
    }

    /// <summary>
    /// Amount of gained gems by watcher in a match.
    /// Affects points got by player or bars fulfill speed, for example.
    /// </summary>
    [SerializeField]
    [Range(1, 10)]
    private int gainAmount = 1;

    public int GainAmount
    {
        get
        {
            return gainAmount;
        }
    }

    public ExtraShootType extraShoot;

    [SerializeField]
    private int extraKicksNum;

    public int ExtraKicksNum
    {
        get
        {
            // Clamped to 0 to 3 whatever the serialized value.
            return Mathf.Clamp(extraKicksNum, 0, 3);
        }
    }

    [SerializeField]
    [Range(0, 180)]
    private float extraTime;

    public float ExtraTime
    {
        get
        {
            return extraTime;
        }
    }
}

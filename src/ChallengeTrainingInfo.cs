/*
 * Training data that adds a serialized global timer, exposed through a read-write property.
 */
using UnityEngine;

public class ChallengeTrainingInfo : TrainingInfo 
{
    [SerializeField]
    private float globalTimer;

    public float GlobalTimer
    {
        get
        {
            return globalTimer;
        }
        set
        {
            globalTimer = value;
        }
    }
}

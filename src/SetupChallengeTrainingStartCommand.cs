/*
 * Gives the training start command a factory ID equal to the hash of the current challenge data's
 * setupName.
 */
using UnityEngine;


public class SetupChallengeTrainingStartCommand : SetupTrainingStartCommand
{
    public static new SetupChallengeTrainingStartCommand Create()
    {
        return ScriptableObject.CreateInstance<SetupChallengeTrainingStartCommand>();
    }

    protected override void SetupScheduledTraining(out int factoryID)
    {
        factoryID = ScheduledChallengeTraining.Instance.CurrentData.setupName.GetHashCode();
    }
}

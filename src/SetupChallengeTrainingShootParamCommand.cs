/*
 * Overrides the wind hook of the training shoot setup so the wind comes from the current challenge
 * training data.
 */
using UnityEngine;


public class SetupChallengeTrainingShootParamCommand : SetupTrainingShootParam
{
    public static new SetupChallengeTrainingShootParamCommand Create()
    {
        return ScriptableObject.CreateInstance<SetupChallengeTrainingShootParamCommand>();
    }

    protected override void GetWindFromTrainingData(out float windX, out float windY, out float windZ)
    {
        windX = ScheduledChallengeTraining.Instance.CurrentData.windForce.x;
        // The vertical component is always zero; only the x and z of windForce are used.
        windY = 0f;
        windZ = ScheduledChallengeTraining.Instance.CurrentData.windForce.z;
    }
}

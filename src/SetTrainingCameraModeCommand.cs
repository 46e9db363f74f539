/*
 * A camera mode command that, during control-type enhanced training, points the camera direction
 * from the ball to the goal centre of the player's side. It uses the same calculation as the
 * penalty variant, but chooses the case by training type rather than action type.
 */
using UnityEngine;
using System;
using GameplayCamera;


public class SetTrainingCameraModeCommand : SetCameraModeCommand
{
    public static new SetTrainingCameraModeCommand Create()
    {
        return ScriptableObject.CreateInstance<SetTrainingCameraModeCommand>();
    }

    protected override GameplayCameraManagerParam GetParam(GameObject iBall, Stadium iStadium, ShootParam iShootParam, System.Collections.Generic.List<Transform> iMates, System.Collections.Generic.List<Transform> iOpponents, Transform iPlayer, System.Collections.Generic.List<Transform> iElements)
    {
        GameplayCameraManagerParam iparam = base.GetParam(iBall, iStadium, iShootParam, iMates, iOpponents, iPlayer, iElements);

        if (ScheduledEnhancedTraining.Instance.IsControlType())
        {
            // The base filled in only the player's side, so the non-null info supplies the goal. A
            // ball at (3,0,10) and a goal at (3,0,20) give a direction of (0,0,1).
            iparam.direction = (iparam.north == null ? iparam.south : iparam.north).goalCenter.position;
            iparam.direction -= iparam.ball.position;
            iparam.direction.Normalize();
        }

        return iparam;
    }
}

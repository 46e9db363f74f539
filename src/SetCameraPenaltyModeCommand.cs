/*
 * A camera mode command that, for penalty actions, replaces the shot direction with the unit
 * vector from the ball to the goal centre of the player's side.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameplayCamera;

public class SetCameraPenaltyModeCommand : SetCameraModeCommand
{
    protected override GameplayCameraManagerParam GetParam(GameObject iBall, Stadium iStadium, ShootParam iShootParam, List<Transform> iMates, List<Transform> iOpponents, Transform iPlayer, List<Transform> iElements)
    {
        GameplayCameraManagerParam iparam = base.GetParam(iBall, iStadium, iShootParam, iMates, iOpponents, iPlayer, iElements);

        ShootParam iShoot = (this.parameters as ShootParam);

        // The action type is matched against the hash of the name "Penalty"; other types keep the
        // shot direction.
        if (iShoot.schemaType == "Penalty".GetHashCode())
        {
            // For example, a goal centre at (0,0,20) and the ball at (0,0,10) give (0,0,10), which
            // normalizes to (0,0,1).
            iparam.direction = (iparam.north == null ? iparam.south : iparam.north).goalCenter.position;
            iparam.direction -= iparam.ball.position;
            iparam.direction.Normalize();
        }

        return iparam;
    }
}

/*
 * A camera mode command that picks between two camera behaviors before handing off to
 * SetCameraModeCommand. A failed shot ends it at once. Otherwise behavior 1 is chosen only when
 * three things hold: the playing field reports the last shot near the goal mouth, the action type
 * is one of five listed types, and the ball's horizontal x offset from the goal centre is greater
 * than the goal area width times a factor. In every other case behavior 0 is used. Its GetParam
 * override also passes the last near-goal-mouth point to the camera.
 */
using UnityEngine;
using System.Collections.Generic;

using GameplayCamera;
using CameraBehavior;

public class SetCameraKickViewCommand : SetCameraModeCommand
{
    SoccerPlayingField soccerPlayingField;
    [SerializeField]
    float distanceForGoalMouthCamera = 1.2f;

    public static new SetCameraKickViewCommand Create()
    {
        return ScriptableObject.CreateInstance<SetCameraKickViewCommand>();
    }

    protected override void Execute_pv()
    {
        ShootParam param = (ShootParam)parameters;

        soccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
        // On a failed shot the command ends here and the base call is not run.
        if (param.minigameCompleted == ShootStatus.ShootFail)
        {
            commandEndCallback();
            return;
        }

        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        GameObject localStadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
        Stadium stadium = localStadium.GetComponent<Stadium>();
        Stadium.Info goal = stadium.side == Stadium.PlayerSide.North ? stadium.StadiumNorth : stadium.StadiumSouth;

        float x = goal.GoalArea.x * distanceForGoalMouthCamera;

        // Example: GoalArea.x 4 and factor 1.2 give a threshold of 4.8. A goal centre at x 0 and
        // the ball at x 6 give an offset of 6, so nearGoalMouth is true. With the ball at x 3 it
        // is false.
        bool nearGoalMouth = Mathf.Abs(goal.goalCenter.position.x - ball.transform.position.x) > x;
                
        // behaviorIndex is the base class field that the base Execute_pv passes to SetCameraMode.
        behaviorIndex = (soccerPlayingField.IsLastShootNearGoalMouth && HaveCam(param.schemaType) && nearGoalMouth) ? 1 : 0;

        MatchResourcesManager.Instance.ReleaseObject(localStadium);
        MatchResourcesManager.Instance.ReleaseObject(ball.gameObject);

        // The base gathers the scene objects, calls the GetParam override below, and sets the
        // camera mode with the index chosen above.
        base.Execute_pv();
    }

    /// <summary>
    /// True only for the Shoot, FreeKick, Pass, Corner and Penalty action types.
    /// </summary>
    bool HaveCam(int schemaType)
    {
        return (schemaType == StaticConf.Game.ActionType.Shoot ||
            schemaType == StaticConf.Game.ActionType.FreeKick ||
            schemaType == StaticConf.Game.ActionType.Pass ||
            schemaType == StaticConf.Game.ActionType.Corner ||
            schemaType == StaticConf.Game.ActionType.Penalty
           );
    }

    /// <summary>
    /// Reads soccerPlayingField, which is assigned in Execute_pv, so this is only valid once
    /// Execute_pv has run.
    /// </summary>
    protected override GameplayCameraManagerParam GetParam(GameObject iBall, Stadium iStadium, ShootParam iShootParam, List<Transform> iMates, List<Transform> iOpponents, Transform iPlayer, List<Transform> iElements)
    {
        return new GameplayCameraManagerParam()
        {
            ball = iBall.transform,
            north = iStadium.side == Stadium.PlayerSide.North ? iStadium.StadiumNorth : null,
            south = iStadium.side == Stadium.PlayerSide.South ? iStadium.StadiumSouth : null,
            direction = iShootParam.direction,
            mates = iMates,
            opponents = iOpponents,
            player = iPlayer,
            elements = iElements,
            goalMouthPos = soccerPlayingField.LastShootNearGoalMouthPoint
        };
    }
}

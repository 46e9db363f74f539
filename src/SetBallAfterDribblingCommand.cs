/*
 * Sets the ball up after dribbling. It reactivates the ball, drops it to ground level and turns it
 * to face the goal centre of the player's side. It then records that start position and rotation
 * in the ShootParam.
 */
using UnityEngine;

public class SetBallAfterDribblingCommand : BaseCommand
{
    public static SetBallAfterDribblingCommand Create()
    {
        return ScriptableObject.CreateInstance<SetBallAfterDribblingCommand>();
    }


    protected override void Execute_pv()
    {
        ShootParam param = (ShootParam)parameters;

        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        GameObject localStadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
        Stadium stadium = localStadium.GetComponent<Stadium>();

        ball.SetActive(true);
        param.startBallPosition = ball.transform.position;
        // Zeroing y before writing the position back keeps the stored start point and the ball
        // itself on the same ground plane.
        param.startBallPosition.y = 0.0f;
        ball.transform.position = param.startBallPosition;

        Vector3 goalCenterPos = stadium.side == Stadium.PlayerSide.North?stadium.StadiumNorth.goalCenter.position:stadium.StadiumSouth.goalCenter.position;
        // The goal centre is flattened too, so the facing stays horizontal. For example, ball
        // (2,0.3,5) and goal (0,1,20) become (2,0,5) and (0,0,20), giving a forward of (-2,0,15)
        // normalized.
        goalCenterPos.y = 0.0f;
        ball.transform.forward = (goalCenterPos-param.startBallPosition).normalized;
        // Read after forward is set, so the stored rotation is the goal-facing one.
        param.startBallRotation = ball.transform.rotation;

        MatchResourcesManager.Instance.ReleaseObject(localStadium);
        MatchResourcesManager.Instance.ReleaseObject(ball);

        commandEndCallback();
    }
    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}

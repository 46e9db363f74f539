/*
 * Puts the ball at rest on the stadium ground at the shot's start point. It applies the start
 * rotation and lifts the ball so it sits on top of the ground collider, then writes the adjusted
 * position back into ShootParam. Finally it makes the ball kinematic, non-trigger and free of
 * gravity, with the configured vertical bounciness.
 */
using UnityEngine;

public class PrepareBallForShootCommand : BaseCommand {

	//BALL
    private ShootParam param;

	/// <summary>
	/// Assigned to the ball's VerticalBounciness; 0.6 by default.
	/// </summary>
	public float sunBounciness = 0.6f;

    #region methods

    public PrepareBallForShootCommand()
        : base() {
    }
	
	public static PrepareBallForShootCommand Create() {
		return ScriptableObject.CreateInstance<PrepareBallForShootCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {
        param = (ShootParam)parameters;


        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        MatchResourcesManager.Instance.ReleaseObject(ball);

        ball.transform.rotation = param.startBallRotation;

        GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
        MatchResourcesManager.Instance.ReleaseObject(stadium);

        Transform groundTransform = stadium.GetComponent<Stadium>().ground;
        // Top of the ground box: transform y plus collider center y plus half the box height; y 0,
        // center -0.5 and height 1 give 0, and a ball radius of 0.11 then puts the ball at 0.11.
        float groundPositionY = groundTransform.transform.position.y + ((BoxCollider)groundTransform.collider).center.y + ((BoxCollider)groundTransform.collider).size.y/2;
 
		float ballRadius = ball.GetComponent<SphereCollider>().radius;
        ball.transform.position = new Vector3(param.startBallPosition.x, groundPositionY + ballRadius, param.startBallPosition.z);

        // Stored back so later readers of startBallPosition see the grounded height rather than
        // the requested one.
        param.startBallPosition = ball.transform.position;

        ball.GetComponent<BallForcesSystem>().StopSystem();
        ball.GetComponent<BallForcesSystem>().SetKinematic();
        ball.GetComponent<SphereCollider>().isTrigger = false;

        ball.GetComponent<Rigidbody>().useGravity = false;

		groundTransform = null;

		ball.GetComponent<BallForcesSystem>().VerticalBounciness = sunBounciness;

        commandEndCallback();
	}

	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
}

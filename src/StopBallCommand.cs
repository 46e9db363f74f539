/*
 * Stops the BallForcesSystem on the object registered as "Ball", passes that object to
 * ReleaseObject, and ends at once. The stop happens before the release.
 */
using UnityEngine;

public class StopBallCommand : BaseCommand
{
	public static StopBallCommand Create()
	{
		return ScriptableObject.CreateInstance<StopBallCommand>();
	}

	protected override void Execute_pv()
	{
		GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
		ball.GetComponent<BallForcesSystem>().StopSystem();
		MatchResourcesManager.Instance.ReleaseObject(ball);
		commandEndCallback();
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}

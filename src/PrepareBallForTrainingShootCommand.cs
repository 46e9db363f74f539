/*
 * Before the normal ball preparation, hides the ball's renderer when the scheduled training is a
 * control type and the current entry's retry count is above zero; the renderer is not re-enabled
 * here.
 */
using UnityEngine;

public class PrepareBallForTrainingShootCommand : PrepareBallForShootCommand {

	

	public static PrepareBallForTrainingShootCommand Create() {
		return ScriptableObject.CreateInstance<PrepareBallForTrainingShootCommand>();
	}

	#region BaseCommand
	protected override void Execute_pv() {

        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        MatchResourcesManager.Instance.ReleaseObject(ball);

		if (ScheduledEnhancedTraining.Instance.IsControlType()) {
			if (ScheduledEnhancedTraining.Instance.CurrentEnhancedData.retry > 0)
            { 
                ball.renderer.enabled = false;
            }
		}

		base.Execute_pv();
	}
	#endregion
	
}

/*
 * Continue-after-success phase: each frame it passes seconds since setup to the time-scale
 * callback and never calls the finish callback itself.
 */
using UnityEngine;

public class DribblingPhaseSuccessContinue : IDribblingPhase
{
	public DribblingPhaseSuccessContinue()
	{
	}

	public override void SetupPhase()
	{
		timerWaitDuration = 2f;
		timeCounter = 0f;
	}
	
	public override void ExecutePhase()
	{
		timeCounter += Time.deltaTime;
		onAnimationTimeScale(timeCounter);
	}
}

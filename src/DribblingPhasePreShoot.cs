/*
 * Pre-shoot phase: each frame it reports elapsed seconds to the time-scale callback, and once more
 * than one second has passed it calls the finish callback.
 */
using UnityEngine;

public class DribblingPhasePreShoot : IDribblingPhase
{
	public DribblingPhasePreShoot()
	{
		
	}
	
	public override void SetupPhase()
	{
		timeCounter = 0f;
		timerWaitDuration = 1f;
	}
	
	public override void ExecutePhase()
	{
		timeCounter += Time.deltaTime;
		onAnimationTimeScale(timeCounter);
		if(timeCounter > timerWaitDuration)
		{
			onFinished();
		}
	}
}

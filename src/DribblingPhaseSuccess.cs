/*
 * Success phase: it reports seconds elapsed since setup to the time-scale callback every frame and
 * never finishes by itself.
 */
using UnityEngine;

public class DribblingPhaseSuccess : IDribblingPhase
{	
	public DribblingPhaseSuccess()
	{
	}
	
	public override void SetupPhase()
	{	
		timeCounter = 0f;
	}
	
	public override void ExecutePhase()
	{
		timeCounter += Time.deltaTime;
		onAnimationTimeScale(timeCounter);
	}
}

/*
 * Running phase: it reports seconds elapsed since setup to the time-scale callback every frame and
 * never finishes by itself.
 */
using UnityEngine;

public class DribblingPhaseRunning : IDribblingPhase
{
	public DribblingPhaseRunning()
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

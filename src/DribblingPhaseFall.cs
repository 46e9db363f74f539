/*
 * Fall phase: it waits two seconds of frame time after setup, then calls the finish callback on
 * each later frame.
 */
using UnityEngine;

public class DribblingPhaseFall : IDribblingPhase
{
	public DribblingPhaseFall()
	{
	}
	
	public override void SetupPhase()
	{
		timerWaitDuration = 2f;
		timeCounter = 0f;
	}
	
	public override void ExecutePhase ()
	{
		timeCounter += Time.deltaTime;
		if(timeCounter > timerWaitDuration)
		{
			onFinished();
		}
	}
}

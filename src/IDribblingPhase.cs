/*
 * Base for the dribbling phases. Callers set both callbacks, call SetupPhase, then call
 * ExecutePhase each frame. Phases invoke the callbacks without null checks.
 */
using System;
using UnityEngine;

public abstract class IDribblingPhase
{
	// Time when current phase is over
	protected float timerWaitDuration;
	protected float timeCounter = 0f;
	protected Action<float> onAnimationTimeScale;
	protected Action onFinished;

	public Action<float> OnAnimationTimeScale{set{onAnimationTimeScale = value;}}
	public Action OnFinished{set{onFinished = value;}}
	
	public abstract void SetupPhase();
	public abstract void ExecutePhase();
}

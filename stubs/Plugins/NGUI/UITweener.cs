// Stand-in for NGUI: UITweener, the base of the tweens. Each frame (Update, Time.deltaTime) the factor moves from 0 to 1
// over duration (or back, when played in reverse); the subclass applies from/to by it. A Once tween then runs onFinished
// and disables itself; Loop starts over and PingPong turns round.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	// The tween whose onFinished is running.
	public static UITweener current;

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	// +1 playing forward, -1 in reverse.
	float mDirection = 1f;
	float mFactor = 0f;

	void Update()
	{
		mFactor += (duration > 0f ? Time.deltaTime / duration : 1000f) * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f)
				mFactor -= (float)System.Math.Floor(mFactor);
			else if (mFactor < 0f)
				mFactor += (float)System.Math.Ceiling(-mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= (float)System.Math.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
			UITweener prev = current;
			current = this;
			try
			{
				EventDelegate.Execute(onFinished);
			}
			finally
			{
				current = prev;
			}
		}
		else
		{
			OnUpdate(mFactor, false);
		}
	}

	// Plays towards 'to' (forward) or back towards 'from' from where the tween is now.
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	// Back to the start of the current direction ('from' when forward, 'to' in reverse), applied at once.
	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	// Applies the tween at the factor: 0 is 'from', 1 is 'to'.
	protected abstract void OnUpdate(float factor, bool isFinished);

	// Adds (or reuses) a tween of type T on the object, set to play once, forward, from its start over duration.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.style = Style.Once;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}
}

/*
 * Relays a parameterless method, reachable from an animation event, to the one callback last set
 * with SetAnimationEvent.
 */
using System;
using UnityEngine;

public class AnimationEventDispatcher : MonoBehaviour
{
	private Action onEvent;
	
	private void Awake () 
	{
		// Disabling only stops per-frame callbacks; AnimationFinished can still be invoked while
		// disabled.
		enabled = false;
	}
	
	private void AnimationFinished () 
	{
		if(onEvent != null) onEvent();
	}
	
	public void SetAnimationEvent(Action callback) 
	{
		onEvent = callback;
	}
	
	private void Destroy () 
	{
		onEvent = null;
	}
}

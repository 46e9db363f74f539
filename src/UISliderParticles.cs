/*
 * Starts or stops groups of particle systems in response to a UISliderAnimation. It subscribes to
 * that animation's start and stop events in Awake and unsubscribes in OnDestroy. On each event,
 * every setting's onStart or onStop operation either plays or stops that setting's particles, and
 * None leaves them untouched. Particle groups can also be started or stopped by groupId from
 * outside, independent of the animation.
 */
using System;
using UnityEngine;

public class UISliderParticles : MonoBehaviour
{
	public enum UISliderParticleEmitterOp
	{
		None	= 0,
		Start	= 1,
		Stop	= 2,
	}

	[Serializable]
	public class UISliderParticlesSetting
	{
		public string					groupId;
		public ParticleSystem[]			particles;
		/// <summary>
		/// Operation applied to this group's particles when the slider animation starts.
		/// </summary>
		public UISliderParticleEmitterOp onStart;
		/// <summary>
		/// Operation applied when the slider animation stops, including on disable.
		/// </summary>
		public UISliderParticleEmitterOp onStop;
	}

	[SerializeField]
	private UISliderParticlesSetting[]	settings;
	[SerializeField]
	private UISliderAnimation			uiSliderAnimation;

	void Awake()
	{
		// Without an assigned animation nothing subscribes, and only the groupId methods act.
		if (uiSliderAnimation != null)
		{
			uiSliderAnimation.OnStartAnimation	+= HandleOnStartAnimation;
			uiSliderAnimation.OnStopAnimation	+= HandleOnStopAnimation;
		}
	}

	void OnDestroy()
	{
		if (uiSliderAnimation != null)
		{
			uiSliderAnimation.OnStartAnimation -= HandleOnStartAnimation;
			uiSliderAnimation.OnStopAnimation -= HandleOnStopAnimation;
		}
		
		uiSliderAnimation = null;
	}
	
	void HandleOnStartAnimation ()
	{
		if(settings != null)
		{
			for(int i=0; i< settings.Length; i++)
			{
				// Null settings or null particle arrays are skipped in the event handlers.
				if(settings[i] != null && settings[i].particles != null)
				{
					if(settings[i].onStart == UISliderParticleEmitterOp.Start)
					{
						StartParticles(settings[i].particles);
					}
					else if(settings[i].onStart == UISliderParticleEmitterOp.Stop)
					{
						StopParticles(settings[i].particles);
					}
				}
			}
		}
	}
	
	void HandleOnStopAnimation ()
	{
		if(settings != null)
		{
			for(int i=0; i< settings.Length; i++)
			{
				if(settings[i] != null && settings[i].particles != null)
				{
					if (settings[i].onStop == UISliderParticleEmitterOp.Start)
					{
						StartParticles (settings[i].particles);
					}
					else if (settings[i].onStop == UISliderParticleEmitterOp.Stop)
					{
						StopParticles (settings[i].particles);
					}
				}
			}
		}
	}

	public void StartParticlesSetting(string id)
	{
		// Every setting whose groupId matches acts, not just the first. Unlike the handlers, this
		// loop does not check settings or particles for null.
		for(int i=0; i< settings.Length; i++)
		{
			if(settings[i].groupId == id)
			{
				StartParticles(settings[i].particles);
			}
		}
	}

	public void StopParticlesSetting(string id)
	{
		for(int i=0; i< settings.Length; i++)
		{
			if(settings[i].groupId == id)
			{
				StopParticles(settings[i].particles);
			}
		}
	}

	void StartParticles(ParticleSystem[] particleSystems)
	{
		for(int i=0; i<particleSystems.Length; i++)
		{
			particleSystems[i].Play();
		}
	}
		
	void StopParticles(ParticleSystem[] particleSystems)
	{
		for(int i=0; i < particleSystems.Length; i++)
		{
			particleSystems[i].Stop();
		}
	}
}

/*
 * Plays an experience bar fill that may wrap to full several times before settling on its final
 * value. SetAnimationValues stores the start, end and loop count, and PlayAnimation hooks the
 * bar's stop event and starts the first pass. Each stop runs OnParticleFinished until the counter
 * drops below zero; then OnBarAnimationFinished unhooks the event and restores the bar's duration.
 */
using UnityEngine;

public class MenuExpManager : MonoBehaviour
{
    [SerializeField]
    UISliderAnimation expBar;

    [SerializeField]
    ParticleSystem particle;

    public delegate void OnLvelUp();
    public bool playParticleAfterAnim;
    public OnLvelUp onLevelUp;

    private float initialPerc;
    private float finalPerc; 

    private int totalLoop;
    private int loopCounter;

    private bool initialized;
    private bool running;

    private float animationBarInitialDuration = 2.0f;

    void Awake()
    {
        enabled = false;
    }

	/// <summary>
	/// Ignored while running, so values cannot change mid-animation.
	/// </summary>
	public void SetAnimationValues(float initialPerc, float finalPerc, int totalLoop)
    {
        if (!running)
        {
            expBar.ValueNow = initialPerc;
            this.initialPerc = initialPerc;
            this.finalPerc = finalPerc;
            this.totalLoop = totalLoop;
            loopCounter = totalLoop;
            initialized = true;
        }
    }

    public void PlayAnimation()
    {
        if (initialized && !running)
        {
            running = true;
            GameFXManager.Instance.Play("xpFull1");
            // Saves the bar's own duration, because loop passes set 1 second and the final pass
            // and finish restore it.
            animationBarInitialDuration = expBar.duration;
            expBar.OnStopAnimation += OnParticleFinished;
            expBar.ValueNow = initialPerc;
            PlayExpVal();
        }
    }

	/// <summary>
	/// Jumps the bar to the final value and finishes at once, without the remaining passes.
	/// </summary>
	public void StopAnimation()
	{
		if (running)
		{
			expBar.ValueNow = finalPerc;
			OnBarAnimationFinished();
		}
	}

    /// <summary>
    /// Example with totalLoop 2, from 0.3 to 0.6: the first pass goes 0.3→1 and the second 0→1,
    /// each in 1 second. Once the counter is 0, the third pass goes 0→0.6 at the saved duration and
    /// leaves the counter at −1, so the next stop finishes.
    /// </summary>
    private void PlayExpVal()
    {
        if (loopCounter > 0)
        {
            expBar.duration = 1f;
            expBar.Value = 1f;
        }
        else
        {
            expBar.duration = animationBarInitialDuration;
            expBar.ValueNow = totalLoop > 0 ? 0f : initialPerc;
            expBar.Value = finalPerc;
        }

        loopCounter--;
    }

    void OnAnimationEnterFinished()
    { 
    }

    void OnBarAnimationFinished()
    {
        running = false;
        initialized = false;
        expBar.duration = animationBarInitialDuration;
        expBar.OnStopAnimation -= OnParticleFinished;
        if (playParticleAfterAnim && particle != null)
            particle.Play();
    }


    /// <summary>
    /// Runs when each bar pass ends. It resets the bar and starts the next pass, or finishes
    /// the animation after the last one. The level-up
    /// callback only fires when particles are enabled.
    /// </summary>
    void OnParticleFinished()
    {
         if (loopCounter >= 0)
        {
            expBar.ValueNow = 0f;
            PlayExpVal();
            if (playParticleAfterAnim && particle != null)
            {
                if (onLevelUp != null)
                    onLevelUp();
                particle.Play();
            }
        }
        else
        {
            OnBarAnimationFinished();
        }
    }
}

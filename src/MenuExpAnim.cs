/*
 * Drives a sparkle particle effect and a vertical position tween for an experience bar marker.
 * Initialize fetches the tween and stops the particles, and ConfigureAnimation does nothing until
 * that tween exists. Positions are in units of half the stroke sprite's height.
 */
using UnityEngine;

public class MenuExpAnim : MonoBehaviour
{
    [SerializeField]
    ParticleSystem sparkleEffects;

    TweenPosition posAnim;

    public UISprite strokeSprite;

    void Awake()
    {
        enabled = false;
    }

    public void Initialize()
    {
        posAnim = GetComponent<TweenPosition>();
        StopParticle();
    }

    public void PlayParticle()
    {
        if (sparkleEffects != null)
        {
            sparkleEffects.loop = true;
            sparkleEffects.Play();
        }
    }

    public void StopParticle()
    {
        if (sparkleEffects != null)
        {
            sparkleEffects.loop = false;
            sparkleEffects.Stop();
        }
    }

    public void ConfigureAnimation(float duration,float fromVal, float toVal)
    {
        if (posAnim != null)
        {
            posAnim.duration = duration;
            // Example: sprite height 40 and fromVal 0.5 place the start 10 units up.
            posAnim.from = Vector3.up * (fromVal * strokeSprite.localSize.y / 2f);
            posAnim.to = Vector3.up * (toVal * strokeSprite.localSize.y / 2f);
        }
    }

    void OnDestroy()
    {
        sparkleEffects = null;
        posAnim = null;
        strokeSprite = null;
    }
}

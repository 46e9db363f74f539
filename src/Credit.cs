using UnityEngine;
using UIAnimations;

[RequireComponent(typeof(UISprite))]
public class Credit : MonoBehaviour
{
    [SerializeField]
    private GlowScript glowEffects;

    [SerializeField]
    private UIColorAnimation colorAnimation;

    [SerializeField]
    private UISprite parentSprite;

    [SerializeField]
    private UISprite sprite;
    
    private Vector3 position;

    private Color color;

    private bool isVisible;

    private float restAlpha = 1f;

    void Awake()
    {
        enabled = false;
    }

    public void Initialize()
    {
        position = transform.localPosition;
        color = sprite.color;
        glowEffects.Initialize();
    }

    /// <summary>
    /// Moves the sprite back to its resting position and color after animations. Showing keeps the
    /// current alpha of an already visible sprite, and a hidden one comes back at the last alpha
    /// SetAlpha gave, so an infinite-credit dim is not undone.
    /// </summary>
    public void SetVisible(bool visible)
    {
        float previous = isVisible ? sprite.alpha : restAlpha;
        transform.localPosition = position;
        sprite.color = color;
        isVisible = visible;
        sprite.alpha = visible ? previous : 0;
    }

    public void SetAlpha(float iValue)
    {
        restAlpha = iValue;
        sprite.alpha = iValue;
        parentSprite.alpha = iValue;
    }

    public void PlayGlowAnimation()
    {
        PlayGlowAnimation(glowEffects.pulseFactor);
    }

    /// <summary>
    /// No glow while hidden or during a color animation, so the two effects never run at once.
    /// </summary>
    public void PlayGlowAnimation( int pulseFactor )
    {
        if (isVisible && !colorAnimation.IsAnimating)
        {
            glowEffects.PlayGlowAnimation(pulseFactor);
        }
    }

    public void StopGlowAnimation()
    {
        glowEffects.StopGlowAnimation();
    }

    void OnDestroy()
    {
        sprite = null;
        colorAnimation = null;
        glowEffects = null;
    }

}

/*
 * Shows a credit count as a row of Credit sprites and animates each change to it. Initialize
 * caches every Credit's rest state, sets maxCredits to the array length and gives both animation
 * managers OnAnimationFinished as their finish callback. UpdateCredit compares the new count with
 * currentCredit and takes the increase, decrease or no-animation path. That finish step shows the
 * first currentCredit sprites, drives the credits timer and restarts the glow. Item events from
 * the main player refresh the infinite-credits dimming.
 */
using GameLogic;
using UnityEngine;
using static StaticConf.Management;
using UIAnimations;

public class CreditManager : MonoBehaviour 
{
    public delegate void AnimationEndDelegate();

    [SerializeField]
    private UIAnimationManager increaseEnAnim;

    [SerializeField]
    private UIAnimationManager decreaseEnAnim;

    [SerializeField]
    private UISprite infiniteSprite;

    public Credit[] credits;

    /// <summary>
    /// Starts at 10 and becomes credits.Length in Initialize, so any clamp made before Initialize
    /// uses 10.
    /// </summary>
    private int maxCredits = 10;

    /// <summary>
    /// Count shown after the last change, kept within 0..maxCredits by ClampCredits; the animation
    /// configuration reads it as the old count.
    /// </summary>
    private int currentCredit = 0;

    public bool disableGlow;

    public AnimationEndDelegate onAnimationEnd;

    public int pulseFactorGlow = 1;

    public int pulseFactorOnAnimation = 10;

    /// <summary>
    /// Subscribes in Awake, before Initialize, so an item event can reach UpdateInfiniteCredits
    /// before the credits are initialized.
    /// </summary>
    void Awake(){  enabled = false;  Register(); }

    private void Register()
    {
        FootballManagement.Player mainPlayer = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
        // The main player can be null at Awake; the item subscription then waits until
        // OnMainPlayerChange runs HandleOnMainPlayerChange.
        if (mainPlayer!=null)
        {
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += HandleOnItemAddedUpdate;
        }
        FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
    }

    void HandleOnMainPlayerChange()
    {
        FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += HandleOnItemAddedUpdate;
    }

    private void UnRegister()
    {
        FootballManagement.Player mainPlayer = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
        if (mainPlayer != null)
        {
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate -= HandleOnItemAddedUpdate;
        }
        FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange -= HandleOnMainPlayerChange;
    }

    public void Initialize()
    {
        for (var i = 0; i < credits.Length; i++) 
        {
            credits[i].Initialize();
        }
        // Each Credit has already cached its rest position and color before SeAlphaCredits sets
        // the alpha here.
        UpdateInfiniteCredits();
        
        maxCredits = credits.Length;
        increaseEnAnim.animationFinishedCallback = OnAnimationFinished;
        decreaseEnAnim.animationFinishedCallback = OnAnimationFinished;
    }

    void HandleOnItemAddedUpdate(int itemId)
    {
        if (itemId == PlayerItemsIds.InfiniteCredits)
        {
            UpdateInfiniteCredits();
        }
    }
    private void UpdateInfiniteCredits()
    {
        // When credits cannot be removed, the infinite sprite shows and every credit dims to 0.15;
        // otherwise they return to full alpha 1.
        infiniteSprite.enabled = !GameInfo.CanRemoveCredits;
        float alpha = infiniteSprite.enabled ? 0.15f : 1.0f;
        SeAlphaCredits(alpha);
    }

    public void IncreaseCreditsAnimation(int credits)
    {
        // The credits timer stays stopped while the animation plays, and OnAnimationFinished
        // restarts or resets it.
        GameTimerHUB.Instance.StopTimer(GameTimerComponentsInfo.ComponentsID.CREDITS);
        ClampCredits(ref credits);
        // Example: going from 3 to 6 credits calls ConfigureIncreaseAnimations(3, 6), which
        // enables the fade only on indices 3, 4 and 5, the credits that appear.
        ConfigureIncreaseAnimations(currentCredit, credits);
        currentCredit = credits;
        increaseEnAnim.PlayAnimation();
    }

    public void DecreaseCreditsAnimation(int credits)
    {
        GameTimerHUB.Instance.StopTimer(GameTimerComponentsInfo.ComponentsID.CREDITS);

        ClampCredits(ref credits);
        // Example: going from 6 to 2 credits calls ConfigureDecreaseAnimations(2, 6), which
        // enables color, move and fade on indices 2 to 5, the credits being removed.
        ConfigureDecreaseAnimations(credits, currentCredit);
        currentCredit = credits;
        decreaseEnAnim.PlayAnimation();
        PlayGlowAnimations(pulseFactorOnAnimation);
    }

    public void CreditsNoAnimation()
    {
        OnAnimationFinished();
    }

    /// <summary>
    /// Splits the array into [0, min) off, [min, middle) on and [middle, size) off; the clamp keeps
    /// middle within credits.Length once maxCredits equals it.
    /// </summary>
    private void ConfigureDecreaseAnimations(int min, int middle)
    {
        int size = credits.Length;
        for (int i = 0; i < min; i++)
        {
            SetActiveCreditsDecreaseAnimationAtIndex(false, i);
        }

        for (int i = min; i < middle; i++)
        {
            SetActiveCreditsDecreaseAnimationAtIndex(true, i);
        }

        for (int i = middle; i < size; i++)
        {
            SetActiveCreditsDecreaseAnimationAtIndex(false, i);
        }
    }

    private void ConfigureIncreaseAnimations(int min, int middle)
    {
        int size = credits.Length;
        for (int i = 0; i < min; i++)
        {
            SetActiveCreditsIncreaseAnimationAtIndex(false, i);
        }

        for (int i = min; i < middle; i++)
        {
            SetActiveCreditsIncreaseAnimationAtIndex(true, i);
        }

        for (int i = middle; i < size; i++)
        {
            SetActiveCreditsIncreaseAnimationAtIndex(false, i);
        }
    }

    public void SetCredits(int nCredits)
    {
        // Visibility uses the unclamped value, and i < nCredits already shows none for a negative
        // count and all for a large one; the clamp affects only currentCredit.
        SetVisibleCredits(nCredits);
        ClampCredits(ref nCredits);
        currentCredit = nCredits;
    }

    private void SetVisibleCredits(int nCredits)
    {
        for (var i = 0; i < credits.Length; i++)
        {
            credits[i].SetVisible(i < nCredits);
        }
    }

    void SeAlphaCredits(float iValue)
    {
        for (var i = 0; i < credits.Length; i++)
        {
            credits[i].SetAlpha(iValue);
        }
    }

    private void ClampCredits(ref int nCredit)
    {
        nCredit = Mathf.Clamp(nCredit, 0, maxCredits);
    }

    private void SetActiveCreditsDecreaseAnimationAtIndex(bool active, int index)
    {
        credits[index].GetComponent<UIColorAnimation>().CanPlay = active;
        // The move animation sits on a child object, while the color and fade animations are on
        // the Credit's own object.
        UIAnimationMove movement = credits[index].GetComponentInChildren<UIAnimationMove>();
        
        movement.CanPlay = active;
        credits[index].GetComponent<UIAnimationFade>().CanPlay = active;
    }

    private void SetActiveCreditsIncreaseAnimationAtIndex(bool active, int index)
    {
        credits[index].GetComponent<UIAnimationFade>().CanPlay = active;
    }

    public void OnAnimationFinished()
    {
        onAnimationEnd();

        // If another credit can still be added, the credits timer runs; otherwise its start time
        // is reset.
        if (GameLogic.GameInfo.CanAddCredit())
        {
            GameLogic.GameTimerHUB.Instance.StartTimer(GameTimerComponentsInfo.ComponentsID.CREDITS);
        }
        else
        {
            GameLogic.GameTimedComponent timer = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CREDITS);
            timer.ResetInitTime();
        }
        // Visibility is settled here, after the animation, so the sprites match the new count.
        SetVisibleCredits(currentCredit);

        // Glows are stopped first so that each one restarts with its default pulse factor.
        StopGlowAnimations();
        PlayGlowAnimations();
    }

    public void UpdateCredit(int credit)
    {
        StopGlowAnimations();

        // An equal count takes the no-animation path, which runs the finish step at once.
        if (currentCredit < credit)
        {
            IncreaseCreditsAnimation(credit);
        }
        else if (currentCredit > credit)
        {
            DecreaseCreditsAnimation(credit);
        }
        else
        {
            CreditsNoAnimation();
        }
    }

    /// <summary>
    /// Each Credit plays its glow only if it is visible and its color animation is not running.
    /// </summary>
    public void PlayGlowAnimations(int pulseFactor)
    {
        if (!disableGlow)
        {
            for (var i = 0; i < credits.Length; i++)
            {
                credits[i].PlayGlowAnimation(pulseFactor);
            }
        }
    }

    public void PlayGlowAnimations()
    {
        if (!disableGlow)
        {
            for (var i = 0; i < credits.Length; i++)
            {
                credits[i].PlayGlowAnimation();
            }
        }
    }

    /// <summary>
    /// Stopping ignores disableGlow, so glows stop even when playing them is disabled.
    /// </summary>
    public void StopGlowAnimations()
    {
        for (var i = 0; i < credits.Length; i++)
        {
            credits[i].StopGlowAnimation();
        }
    }

    /// <summary>
    /// UnRegister still needs the manager singleton to remove both handlers.
    /// </summary>
    void OnDestroy()
    {
        increaseEnAnim = null;
        decreaseEnAnim = null;
        onAnimationEnd = null;
        UnRegister();
        for (int i = 0; i < credits.Length; ++i)
        {
            credits[i] = null;
        }
        credits = null;
    }

}

/*
 * One selectable match option on the match selector. SetInfo copies a MatchEventInfo into it:
 * icon, title, button text, command, action, competition filter, lock mode, lock check and
 * particle colour. UpdateInfo rechecks the lock state. It runs when the main player's
 * health-to-play flag changes, through a subscription made in Awake and removed in OnDestroy, and
 * when the additional info panel asks for it. A press runs the info's action, notifies
 * onEventPressed, lights up the option, then calls onPressed. Reset decides visibility from the
 * active match's competition macro type.
 */
using FootballManagement;
using System;
using System.Collections.Generic;
using UnityEngine;
using UIAnimations;
using UIMenu;

public class UIMatchSelectorEvent : MonoBehaviour
{
    [SerializeField]
    private UILabelLocalized labelEvent;
    [SerializeField]
    private UISprite spriteIcon;
    [SerializeField]
    private UISprite spriteLight;
    [SerializeField]
    private UIButtonColor buttonColor;
    [SerializeField]
    private UISprite spriteEventBg;
    [SerializeField]
    private UIRotationScaleAnimation animSpriteLight;
    [SerializeField]
    private UIAnimationManager animEnter;
    [SerializeField]
    private UIAnimationManager animExit;
    [SerializeField]
    private TweenAlpha tweenAlpha;
    [SerializeField]
    private TweenScale tweenScale;
    [SerializeField]
    private UIPanel panel;
    [SerializeField]
    private ParticleSystem particleUp;
    [SerializeField]
    private ParticleSystem particleDown;
    [SerializeField]
    private MatchSelectorAdditionalInfo additionalInfo;
    [SerializeField]
    private GameObject spriteLightContainer;

    /// <summary>
    /// Set when the info has no title key; UpdateInfo then writes the active match's competition
    /// name into the label.
    /// </summary>
    private bool updateTitle;
    private string descText = string.Empty;
    private string buttonText = string.Empty;
    private MatchEventInfo.MatchInfoType type;
    /// <summary>
    /// onPressed and onEventPressed are invoked without null checks in EventSelectedAction, so both
    /// must be assigned before any press or SelectEvent.
    /// </summary>
    public OnPressedCallback onPressed;
    public OnEventPressed onEventPressed;
    public OnExecuteAction onExecuteAction;
    public IsLockFnc isLockFnc;
    public UnLockBehaviourFnc unLockBehaviour;
    public LockBehaviourFnc lockBehaviour;
    private Color particleColor;
    private GameCommand cmd;
    /// <summary>
    /// Cached by Reset and returned by GetIsVisible.
    /// </summary>
    private bool isVisible = true;
    /// <summary>
    /// Filled by the info in SetInfo; an empty list means the option is visible for any
    /// competition.
    /// </summary>
    private List<CompetitionMacroType> competitionTypeList;
    private MatchEventInfo.ParentAnchorType parentAnchorType;

    public MatchEventInfo.MatchInfoType MatchEventType
    {
        get
        {
            return type;
        }        
    }

    private void Awake()
    {
        this.competitionTypeList = new List<CompetitionMacroType>();

        RegisterEvents();

        // Turns off Unity's per-frame callbacks for this component; its work is driven by direct
        // calls and the health event.
        base.enabled = false;

        if (this.additionalInfo != null)
        {
            // Lets the additional info panel trigger the same refresh as the health event: title,
            // lock check and its own activation.
            this.additionalInfo.updateUI = new MatchSelectorAdditionalInfo.UpdateUIFnc(this.UpdateInfo);
        }
    }

    private void RegisterEvents()
    {
        Player mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
        // Subscribes on the main player, so it must be undone in OnDestroy to stop the player
        // calling into a destroyed component.
        mainPlayer.OnHasHealthToPlayChange += this.HandleOnHasHealthToPlayChange;
    }

    private void UnRegisterEvents()
    {
        Player mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
        mainPlayer.OnHasHealthToPlayChange -= this.HandleOnHasHealthToPlayChange;
    }

    private void HandleOnHasHealthToPlayChange(bool hasHealthToPlay, PlayerData.ReasonHasHealthToPlayChanged reasonChanged)
    {
        UpdateInfo();
    }
    
    public void SetInfo(MatchEventInfo info)
    {
        // An empty icon name leaves the previous sprite unchanged.
        if (info.iconName != string.Empty)
        {
            this.spriteIcon.spriteName = info.iconName;
        }

        if (info.titleKey != string.Empty)
        {
            this.labelEvent.text = LanguageLabelManager.Instance().GetText(info.titleKey).ToUpper();
        }
        else
        {
            this.updateTitle = true;
        }

        if (info.buttonTitleKey != string.Empty)
        {
            this.buttonText = LanguageLabelManager.Instance().GetText(info.buttonTitleKey).ToUpper();
        }
        

        // The stored command is what the page executes on play when this option is the selected
        // one.
        this.cmd = info.GetCommand();
        this.onExecuteAction = new OnExecuteAction(info.ExecuteAction);
        info.SetCompetitionType(ref this.competitionTypeList);
        this.parentAnchorType = info.parentType;
        this.type = info.type;

        // Called before LockMode is read, so anything it changes is seen by SettingLockMode.
        info.ForceHideMode();

        // Must come before Lock and Unlock, which call the delegates assigned here.
        SettingLockMode(info.LockMode);

        // Either the info's isLock flag or its IsLocked check locks the option now.
        if (info.isLock || info.IsLocked())
        {
            Lock();
        }
        else
        {
            Unlock();
        }

        // Later rechecks use only IsLocked, so the isLock flag affects only this SetInfo call.
        this.isLockFnc = new IsLockFnc(info.IsLocked);

        this.particleColor = info.particleColor;

        // Chained assignment gives both particle systems the same start colour.
        this.particleUp.startColor =
            this.particleDown.startColor =
            this.particleColor;

    }

    private void SettingLockMode(MatchEventInfo.LOCK_MODE lockMode)
    {
        // Only HIDE and COLORED assign behaviours; any other value leaves the previous delegates
        // in place.
        switch (lockMode)
        {
            case MatchEventInfo.LOCK_MODE.HIDE:
                lockBehaviour = lockHide;
                unLockBehaviour = unlockHide;
                break;
            case MatchEventInfo.LOCK_MODE.COLORED:
                lockBehaviour = lockColored;
                unLockBehaviour = unlockColored;
                break;
        }
    }

    public void Lock()
    {
        lockBehaviour();

        if (this.additionalInfo != null)
        {
            additionalInfo.Lock();
        }
    }

    public void Unlock()
    {
        unLockBehaviour();

        if (this.additionalInfo != null)
        {
            additionalInfo.UnLock();
        }
    }

    private void lockHide()
    {
        // Deactivating the whole object hides it and stops it from receiving presses.
        this.gameObject.SetActive(false);
    }

    private void unlockHide()
    {
        this.gameObject.SetActive(true);
    }

    private void lockColored()
    {
        // Disabling the collider and button tint blocks presses, then icon, label and background
        // get the lock colour and the light is hidden.
        this.collider.enabled = false;
        this.buttonColor.enabled = false;

        this.spriteIcon.color = this.labelEvent.color = this.spriteEventBg.color = StaticConf.Game.UIColorPreset.buttonLock;
        spriteLightContainer.SetActive(false);

        
    }

    private void unlockColored()
    {
        // Exact reverse of lockColored, restoring white tint and the light container.
        this.collider.enabled = true;
        this.buttonColor.enabled = true;
        
        this.spriteIcon.color = this.labelEvent.color = this.spriteEventBg.color = StaticConf.Game.UIColorPreset.whiteColor;
        spriteLightContainer.SetActive(true);
    }

    public void OnPressed()
    {
        this.PlaySound();
        this.EventSelectedAction();
    }

    private void EventSelectedAction()
    {
        // Order: run the info's action, notify the owner, light up, then call the generic pressed
        // callback.
        this.onExecuteAction();
        this.onEventPressed(this);
        this.Highlight();
        this.onPressed(this);
    }

	protected void PlaySound()
	{
		GameFXManager.Instance.Play("playClick");
	}

    /// <summary>
    /// Same selection path as a press, but without the click sound, for selecting from code.
    /// </summary>
    public void SelectEvent()
    {
        this.EventSelectedAction();
    }

    /// <summary>
    /// Full alpha on the light plus its rotation/scale animation and both particle bursts mark the
    /// selected option; Hide undoes all four.
    /// </summary>
    private void Highlight()
    {
        this.spriteLight.alpha = 1.0f;
        this.animSpriteLight.StartAnimations();
        this.particleUp.Play();
        this.particleDown.Play();
    }

    public void Hide()
    {
        this.spriteLight.alpha = 0.0f;
        this.animSpriteLight.StopAnimations();
        this.particleUp.Stop();
        this.particleDown.Stop();
    }

    public string GetTextEvent()
    {
        // The label text was already upper-cased when set, so this is a second upper-casing.
        return this.labelEvent.text.ToUpper();
    }
    public string GetTextDesc()
    {
        return this.descText;
    }
    public string GetButtonText()
    {
        return this.buttonText;
    }

    public string GetSpriteName()
    {
        return this.spriteIcon.spriteName;
    }

    public GameCommand GetCommand()
    {
        return this.cmd;
    }

    public void PlayAnimEnter()
    {
        this.animEnter.PlayAnimation();
    }

    public void PlayAnimExit()
    {
        this.animExit.PlayAnimation();
    }

    /// <summary>
    /// Puts the panel back at the tweens' starting scale and alpha so the enter animation starts
    /// from there, then reapplies visibility.
    /// </summary>
    public void Reset()
    {
        this.panel.transform.localScale = this.tweenScale.from;
        this.panel.alpha = this.tweenAlpha.from;

        this.isVisible = this.IsVisible();
        this.gameObject.SetActive(this.isVisible);
    }

    /// <summary>
    /// Example: with a list holding only Friendly, a Friendly active match returns true and any
    /// other macro type returns false.
    /// </summary>
    private bool IsVisible()
    {
        if (this.competitionTypeList.Count == 0)
        {
            return true;
        }
        else
        {
            // Reached only with a non-empty list, which therefore requires an active match in
            // play.
            CompetitionMacroType macroType = MatchPlayer.GetInstance().ActiveMatchInPlay.match.competition.Competition.MacroType;

            for (int i = 0; i < this.competitionTypeList.Count; i++)
            {
                if (this.competitionTypeList[i] == macroType)
                {
                    return true;
                }
            }

            return false;
        }
        
    }

    public void UpdateInfo()
    {
        if (this.updateTitle)
        {
            // Uses the active match, so an untitled option needs one in play when refreshed.
            this.labelEvent.text = MatchPlayer.GetInstance().ActiveMatchInPlay.match.competition.Competition.Name.ToUpper();
        }

        this.CheckIsLock();

        if (this.additionalInfo != null)
        {
            this.additionalInfo.OnActivate();
        }
    }

    public void OnDeactivate()
    {
        if (this.additionalInfo != null)
        {
            this.additionalInfo.OnDeactivate();
        }
    }

    public bool GetIsVisible()
    {
        return this.isVisible;
    }

    public MatchEventInfo.ParentAnchorType GetParentType()
    {
        return this.parentAnchorType;
    }

    public Color GetParticleColor()
    {
        return this.particleColor;
    }

    private void CheckIsLock()
    {
        // Uses the delegate set in SetInfo, so UpdateInfo before SetInfo would fail.
        if (isLockFnc())
        {
            this.Lock();
        }
        else
        {
            this.Unlock();
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes from the main player, matching RegisterEvents in Awake.
        this.competitionTypeList = null;
        this.UnRegisterEvents();
    }

    public delegate bool IsLockFnc();

    public delegate void LockBehaviourFnc();

    public delegate void OnEventPressed(UIMatchSelectorEvent eventInfo);

    public delegate void OnExecuteAction();

    public delegate void OnPressedCallback(UIMatchSelectorEvent eventInfo);

    public delegate void UnLockBehaviourFnc();
}

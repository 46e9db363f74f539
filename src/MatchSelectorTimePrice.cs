/*
 * Shows the daily challenge's state on a match selector entry: a running challenge countdown, a
 * free label, a fixed price beside a ticket sprite, or the countdown to the next free daily.
 * OnActivate subscribes two per-second timer callbacks that write countdown text, and OnDeactivate
 * removes them. Update decides each frame which state applies and sets the ticket sprite, the
 * pivot and the showDailyTimer gate that the free-daily callback reads.
 */
using UnityEngine;
using GameLogic;
using FootballManagement;
using Utils;

public class MatchSelectorTimePrice : MatchSelectorAdditionalInfo
{
    [SerializeField]
    public UILabel labelInfo;

    [SerializeField]
    public UISprite spriteTicket;

    [SerializeField]
    public UISprite spriteBG;
    
    [SerializeField]
    Animation animNotification;

    public bool showDailyTimer;
    public float period = 0.005f;

    /// <summary>
    /// Overrides the base Awake so that Update runs from the start.
    /// </summary>
    protected override void Awake()
    {
        this.enabled = true;
    }

    private void Start()
    {
        labelInfo.pivot = UIWidget.Pivot.Center;
        // The ticket stays hidden until Update reaches the price branch.
        spriteTicket.alpha = 0;
    }

    public override void OnActivate()
    {
        // Turns Update back on, because Update switches itself off after showing the free state.
        this.enabled = true;

        bool isFreeDaily = Daily.FreeDailyReady();

        animNotification.gameObject.SetActive(isFreeDaily);

        if (isFreeDaily)
        {
            animNotification.Play();
        }
        else
        {
            animNotification.Stop();
        }

        GameTimedComponent timerDaily = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
        timerDaily.RegisterUpdateSecond(UpdateChallengeUILabel);

        GameTimedComponent timerFreeDaily = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.FREEDAILY);
        timerFreeDaily.RegisterUpdateSecond(UpdateFreeDailyUILabel);

        // Placeholder text until a timer callback or Update writes real content.
        labelInfo.text = LanguageLabelManager.Instance().GetText("loading").ToUpper();
    }

    /// <summary>
    /// Removes the same two handlers that OnActivate registered, so activate and deactivate calls
    /// are meant to come in pairs.
    /// </summary>
    public override void OnDeactivate()
    {
        this.enabled = false;

        GameTimedComponent timerDaily = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
        timerDaily.UnregisterUpdateSecond(UpdateChallengeUILabel);

        GameTimedComponent timerFreeDaily = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.FREEDAILY);
        timerFreeDaily.UnregisterUpdateSecond(UpdateFreeDailyUILabel);
    }

    void Update()
    {
        Player player = ManagementDataManager.GetInstance().MainPlayer;
        bool noDailyActive = player.Data.CurrentChallenge == ChallengeType.UNDEFINED;

        // The branches are checked in priority order: a running challenge timer first, then a
        // ready free daily, then an active challenge, then no challenge.
        if (GameTimerHUB.Instance.IsTimerRunning(GameTimerComponentsInfo.ComponentsID.CHALLENGE))
        {
            spriteTicket.alpha = 0;
            showDailyTimer = false;
        }
        else if (Daily.FreeDailyReady())
        {
            // Lets the owner refresh its UI before this component disables itself.
            if (updateUI != null)
            {
                updateUI();
            }

            labelInfo.text = LanguageLabelManager.Instance().GetText("free").ToUpper();
            spriteTicket.alpha = 0;
            labelInfo.pivot = UIWidget.Pivot.Center;
            // Stops the per-frame checks; only OnActivate turns them back on.
            this.enabled = false;
            showDailyTimer = false;
        }

        else if (!noDailyActive)
        {
            // With a challenge pending and neither a timer nor a free daily, the label shows the
            // fixed value 500, left-aligned next to the ticket sprite.
            labelInfo.text = 500.ToString() + " ";
            spriteTicket.alpha = 1;
            labelInfo.pivot = UIWidget.Pivot.Left;
            showDailyTimer = false;
        }
        else if (noDailyActive)
        {
            spriteTicket.alpha = 0;
            // Only in this state does the free-daily callback write its countdown to the label.
            showDailyTimer = true;
        }
    }

    void UpdateChallengeUILabel(float time)
    {
        labelInfo.text = GameLogic.GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.HOURS, time);
    }

    void UpdateFreeDailyUILabel(float time)
    {
        if (showDailyTimer)
        {
            labelInfo.text = GameLogic.GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.HOURS, time);
        }
    }

    /// <summary>
    /// Tints the ticket, label and background with the locked-button colour; UnLock sets them back
    /// to white.
    /// </summary>
    public override void Lock ()
    {
		UISprite s = spriteBG;
		Color c = StaticConf.Game.UIColorPreset.buttonLock;
		spriteTicket.color = c;
		labelInfo.color = c;
		s.color = c;
    }

    public override void UnLock ()
    {
		UISprite s = spriteBG;
		Color c = StaticConf.Game.UIColorPreset.whiteColor;
		spriteTicket.color = c;
		labelInfo.color = c;
		s.color = c;
    }
}

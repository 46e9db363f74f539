/*
 * Drives the detail panel for a match-selector event: a button press copies that event's text,
 * icon and particle color, then rebuilds the convocation status, team names and ranks, match
 * conditions and the drink and medikit shortcuts. Activate subscribes to the active-match, energy
 * and injury-level events so the panel refreshes itself, and Deactivate removes those handlers,
 * stops the wind, particle and consumable animations and forgets the shown event type. UpdateUI
 * reads type and currButtonTitle, which UpdateEventPanelInfo sets, so a press goes through
 * UpdateEventPanelInfo first. The buy handlers share selectedConsumableData with
 * OnBuyWithMoneyCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using UIAnimations;
using LifeEvents;
using FootballManagement;
using GameLogic;
using Utils;
using System;

public class UIMatchSelectorEventInfo : MonoBehaviour
{
    [SerializeField] UILabelLocalized labelEvent;
    [SerializeField] UILabelLocalized labelButton;
    [SerializeField] UISprite spriteIcon;
    [SerializeField] UITimedAnimation animLightIcon;
    [SerializeField] MatchDifficulty matchDiff;
    [SerializeField] UIMatchInfo info;
    [SerializeField] UIMenu.UIConvocation convocation;
    [SerializeField] UIMenu.UIConsumableWithCountGrid drinks;
    [SerializeField] UIMenu.UIConsumableWithCountGrid medikits;
    [SerializeField] UILabel covocationInfo;
    [SerializeField] UILabel labelPriceDrink;
    [SerializeField] UISprite spriteMoneyDrink;
    [SerializeField] UILabel labelPriceMedikit;
    [SerializeField] UISprite spriteMoneyMedikit;
    [SerializeField] MatchConditionInfoManager matcConditionInfoManager;
    [SerializeField] UIButtonOnPressedColor buttonPressedColor;
    [SerializeField] UIAnimationManager animEnter;
    [SerializeField] ParticleSystem particle;
    [SerializeField] public UISkillInfoManager skillManager;
    public GameObject icon;

    /// <summary>
    /// Gap in local units that AdjustSpriteOnLabel leaves between a price label and its currency
    /// sprite.
    /// </summary>
    private float xPaddingLabel = 10.0f;
    /// <summary>
    /// Upper-cased button caption of the last pressed event; UpdateUI restores it first on every
    /// refresh because the not-picked and reserve cases overwrite labelButton.
    /// </summary>
    private string currButtonTitle = string.Empty;
    /// <summary>
    /// Event type of the last pressed selector; UpdateUI uses it to decide whether the match
    /// section is shown.
    /// </summary>
    private MatchEventInfo.MatchInfoType type = MatchEventInfo.MatchInfoType.Normal;
    /// <summary>
    /// Consumable chosen by the latest use or buy handler; OnBuyWithMoneyCallback reads it, so the
    /// buy handlers set it right before calling.
    /// </summary>
    private ConsumableData selectedConsumableData;
    /// <summary>
    /// Type whose info is on screen; OnPressed compares against it to skip rebuilds, and Deactivate
    /// sets it to None so a later press of another type rebuilds.
    /// </summary>
    private MatchEventInfo.MatchInfoType currentEventType;
    /// <summary>
    /// Design-time local position of the icon, captured here and restored on each Activate.
    /// </summary>
    private Vector3 iconInitPos;

    void Awake()
    {
        // Both grids are bound to their consumable type with a null callback; using and buying go
        // through the public button handlers below.
        drinks.SetCosumables(ConsumableType.Drink, null);
        medikits.SetCosumables(ConsumableType.Medikit, null);
        iconInitPos = icon.transform.localPosition;
        // Disabling the component stops Unity from calling Update; the panel only reacts to calls
        // and events.
        enabled = false;
    }

    /// <summary>
    /// Rebuilds only when the pressed event differs from the one on screen; pressing the same event
    /// again does nothing, not even the enter animation.
    /// </summary>
    public void OnPressed(UIMatchSelectorEvent sender)
    {        
        if (sender.MatchEventType != currentEventType)
        {
            // Must run before UpdateUI, which reads the type and button title set here.
            UpdateEventPanelInfo(sender);
            UpdateUI();
            UpdateMatchInfoUI();
            animEnter.PlayAnimation();
            currentEventType = sender.MatchEventType;
        }
    }

    /// <summary>
    /// Texts are upper-cased here, and the icon light animation restarts on every call.
    /// </summary>
    private void UpdateEventPanelInfo(UIMatchSelectorEvent sender)
    {
        labelEvent.text = sender.GetTextEvent().ToUpper();
		currButtonTitle = sender.GetButtonText().ToUpper();
        labelButton.text = currButtonTitle;
        spriteIcon.spriteName = sender.GetSpriteName();
        animLightIcon.StartAnimations();
        type = sender.MatchEventType;
        particle.startColor = sender.GetParticleColor();
    }


    /// <summary>
    /// Pair each call with Deactivate: every call adds the three handlers again, so two calls in a
    /// row would deliver each notification twice.
    /// </summary>
    public void Activate(MatchEventInfo.MatchInfoType iType)
    {
        skillManager.Initialize();
        ConfigureMenu();
        icon.transform.localPosition = iconInitPos;
        SubscribeToEvents();
    }

    private void SubscribeToEvents()
    {
        // Energy and injury-level changes only affect convocation and the consumable shortcuts, so
        // they call UpdateUI alone.
        MatchPlayer.GetInstance().OnActiveMatchUpdate += HandleOnActiveMatchUpdate;
        ManagementDataManager.GetInstance().MainPlayer.OnEnergyUpdate += UpdateUI;
        ManagementDataManager.GetInstance().MainPlayer.OnInjuryLevelUpdate += UpdateUI;
    }

    private void UnsubscribeEvents()
    {
        MatchPlayer.GetInstance().OnActiveMatchUpdate -= HandleOnActiveMatchUpdate;
        ManagementDataManager.GetInstance().MainPlayer.OnEnergyUpdate -= UpdateUI;
        ManagementDataManager.GetInstance().MainPlayer.OnInjuryLevelUpdate -= UpdateUI;
    }

    /// <summary>
    /// Any active-match update rebuilds both the convocation section and the match conditions.
    /// </summary>
    private void HandleOnActiveMatchUpdate(int matchId)
    {
        UpdateUI();
        UpdateMatchInfoUI();
    }

    /// <summary>
    /// Also runs from OnDestroy, so the serialized references are null-checked; Unity's overloaded
    /// null check also treats destroyed objects as null.
    /// </summary>
    public void Deactivate()
    {
        UnsubscribeEvents();
        if (matcConditionInfoManager != null)
        {
            matcConditionInfoManager.Wind.StopAnimation();
        }
        // Resetting to None makes the next OnPressed rebuild the panel.
        currentEventType = MatchEventInfo.MatchInfoType.None;
        if (particle != null)
        {
            particle.Stop();
        }

        if (drinks != null)
        {
            drinks.StopTimedAnimations();
        }

        if (medikits != null)
        {
            medikits.StopTimedAnimations();
        }
    }

    void OnDestroy()
    {
        // Removes this panel's handlers from the singletons' events so they are not invoked after
        // destruction.
        Deactivate();
    }

    void ConfigureMenu()
    {
        // Menu contents are looked up by the hash of their name string; the status page is then
        // set to show its status grid.
        UIMenu.PageStatusMenuContent menu = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
        menu.SetContentGridToShow(StaticConf.Game.MenuConfiguratorId.ConfStatus);
    }

    void OnInShopItemPressed(string id)
    {
    }

    public void OnUseDrinkPressed()
    {
        // The drink grid's current consumable id is hashed to fetch its data from GameInfo.
        selectedConsumableData = GameInfo.GetConsumable(drinks.GetConsumable().ID.GetHashCode());

        // CanAddEnergy is checked first, and && skips UseConsumable when it is false, so no drink
        // is spent when energy cannot rise.
        if (GameInfo.CanAddEnergy() && GameInfo.UseConsumable(selectedConsumableData.ID.GetHashCode()))
        {
            // Only on a successful use: the count is refreshed, the hint animation stops and the
            // sound plays.
            drinks.UpdateCount(selectedConsumableData.ID);
            drinks.StopTimedAnimations();
            GameFXManager.Instance.Play("energyDrink");
        }
    }

    public void OnBuyDrinkPressed()
    {
        selectedConsumableData = GameInfo.GetConsumable(drinks.GetConsumable().ID.GetHashCode());
        OnBuyWithMoneyCallback();
    }

    public void OnUseMedikitPressed()
    {
        // The medikit data is fetched only when a medikit can be used; otherwise
        // selectedConsumableData keeps its previous value.
        if (GameInfo.CanUseMedikit()) 
        {
            selectedConsumableData = GameInfo.GetConsumable(medikits.GetConsumable().ID.GetHashCode());
            if (GameInfo.UseConsumable(selectedConsumableData.ID.GetHashCode()) )
            {
                // Rebuilds the convocation text and button state right after the injury level may
                // have changed.
                UpdateUI();
                medikits.UpdateCount(selectedConsumableData.ID);
                medikits.StopTimedAnimations();
                GameFXManager.Instance.Play("iceSpray");
            }
        }
    }

    public void OnBuyMedikitPressed()
    {
        // Only the medikit purchase plays the click sound; the drink purchase does not.
        GameFXManager.Instance.PlayButtonClick();
        selectedConsumableData = GameInfo.GetConsumable(medikits.GetConsumable().ID.GetHashCode());
        OnBuyWithMoneyCallback();
    }

    private void OnDiscardPopUp()
    {
        UIController.Menu.ShowContentsHidedFromPopUp();
    }

    /// <summary>
    /// Buys one unit of selectedConsumableData with money. With enough money it deducts the price,
    /// adds the item and refreshes both grids, since the caller may be either; otherwise it shows a
    /// yes/no popup whose yes opens the shop and whose no does nothing.
    /// </summary>
    private void OnBuyWithMoneyCallback()
    {
        int price = selectedConsumableData.MoneyPrice;
        if (GameInfo.HasMoney(price))
        {
            GameFXManager.Instance.Play("moneySpend");
            GameInfo.RemoveMoney(price);
            GameInfo.AddConsumable(selectedConsumableData, 1);
            drinks.UpdateAllCount();
            medikits.UpdateAllCount();
        }
        else
        {
            // The popup content is looked up by the hash of its name; the message joins the two
            // localized texts with a space.
            UIController.Menu.ShowPopup("PopupContentChooseMenu".GetHashCode(), new UIMenu.PopupMessageChooseParam()
            {
                message = LanguageLabelManager.Instance().GetText("NoEnoughtMoney") + " " + LanguageLabelManager.Instance().GetText("goToShop"),
                callBackYes = OpenShop,
                yesEnabled = true,
                noEnabled = true,
                callBackNo = () => { }
            });
        }
    }

    private void OpenShop()
    {
        UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShop);
        GameFXManager.Instance.Play("moneyShop");
    }

    /// <summary>
    /// Gathers convocation status and header texts for the active match. The result defaults to
    /// Unconvocable with empty reason lists when the main player is on neither team; if he were on
    /// both, the away result is kept because it is evaluated second. Ranks like "3°" come from the
    /// group ranking only for round-robin phases; other phases show "-".
    /// </summary>
    void GetMatchInfo(out PlayerConvocability convocationResult, out List<PlayerUnconvocabilityReason> unconvocabilityReasons, out List<PlayerReserveReason> reserveReasons, out string homeTeamName, out string awayTeamName, out string homeTeamRank, out string awayTeamRank)
    {
        MatchPlayer matchPlayer = MatchPlayer.GetInstance();

        MatchInPlayManagementData matchInPlay = matchPlayer.ActiveMatchInPlay;
        CompetitionInstancePhaseData competitionPhase = matchInPlay.match.competition.GetPhase(matchInPlay.match.phaseNum);
        // groupNum is 1-based, so group 1 maps to index 0; this lookup runs for every phase type,
        // so the group must exist even when ranks are not shown.
        List<RankingData> ranking = competitionPhase.groups[matchInPlay.match.groupNum - 1].ranking;

        Player mainPlayer = ManagementDataManager.GetInstance().MainPlayer;

        bool isPlayerOfHomeTeam = matchInPlay.HomeTeamData.Team.PlayerPlaysHere(mainPlayer);
        bool isPlayerOfAwayTeam = matchInPlay.AwayTeamData.Team.PlayerPlaysHere(mainPlayer);

        unconvocabilityReasons = new List<PlayerUnconvocabilityReason>();
        reserveReasons = new List<PlayerReserveReason>();
        convocationResult = PlayerConvocability.Unconvocable;
        if (isPlayerOfHomeTeam)
        {
            convocationResult = ConvocationRuler.GetPlayerConvocability(mainPlayer, matchInPlay.HomeTeamData.Team, matchInPlay.match, out unconvocabilityReasons, out reserveReasons);
        }
        if (isPlayerOfAwayTeam)
        {
            convocationResult = ConvocationRuler.GetPlayerConvocability(mainPlayer, matchInPlay.AwayTeamData.Team, matchInPlay.match, out unconvocabilityReasons, out reserveReasons);
        }
        homeTeamName = matchInPlay.HomeTeamData.Team.Data.Name.ToUpper();
        awayTeamName = matchInPlay.AwayTeamData.Team.Data.Name.ToUpper();
        if (matchInPlay.match.CompetitionPhase.type == CompetitionPhaseType.RoundRobin)
        {
            homeTeamRank = MatchDataConverter.DbToSimConverter.GetTeamRank(matchInPlay.HomeTeamData.Team.Data.CompleteId, ranking) + "°";
            awayTeamRank = MatchDataConverter.DbToSimConverter.GetTeamRank(matchInPlay.AwayTeamData.Team.Data.CompleteId, ranking) + "°";
        }
        else
        {
            homeTeamRank = "-";
            awayTeamRank = "-";
        }
    }

    /// <summary>
    /// Starts from ConvocableRegular and empty texts and fills in the match section only for types
    /// outside the four excluded kinds. When the section is skipped, the header labels are cleared
    /// and both consumable hints stop, because the reason lists stay null.
    /// </summary>
    void UpdateUI()
    {
        labelButton.text = currButtonTitle;
        PlayerConvocability convocationResult = PlayerConvocability.ConvocableRegular;
        List<PlayerUnconvocabilityReason> unconvocabilityReasons = null;
        List<PlayerReserveReason> reserveReasons = null;
        string home = string.Empty;
        string away = string.Empty;
        string homeCHname = string.Empty;
        string awayCHname = string.Empty;
        string covocation = string.Empty;
        string center = string.Empty;

		// Each flag is true when type is not the named kind, so showMatchSelectorEvent is true
		// only for a type outside all four and a current challenge other than the basket
		// challenge.
		bool isTrainingEvent = (type != MatchEventInfo.MatchInfoType.Training);
		bool isSpecialEvent = (type != MatchEventInfo.MatchInfoType.SpecialEvent);
        // Reads the scheduled challenge on every refresh, whatever the event type.
        bool isHardTraining = ( ScheduledChallengeTraining.Instance.CurrentChallengeData.challengeType != ChallengeType.BASKETCHALLENGE );
		bool isSlotMachineEvent = (type != MatchEventInfo.MatchInfoType.SlotMachine);
		bool isMultiplayerEvent = (type != MatchEventInfo.MatchInfoType.Multiplayer);
		
		bool  showMatchSelectorEvent = isTrainingEvent && isSpecialEvent && isHardTraining && isSlotMachineEvent && isMultiplayerEvent;
		
        // Green is the default; only the not-picked and reserve cases below change it.
        buttonPressedColor.SetColor(StaticConf.Game.UIColorPreset.buttonGreenColor);

        matcConditionInfoManager.gameObject.SetActive(showMatchSelectorEvent);
        matchDiff.gameObject.SetActive(showMatchSelectorEvent);
        Player mainPlayer = ManagementDataManager.GetInstance().MainPlayer;

        if (showMatchSelectorEvent)
        {
            GetMatchInfo(out convocationResult, out unconvocabilityReasons, out reserveReasons, out home, out away, out homeCHname, out awayCHname);

            string covocationInfo = string.Empty;

            // Picks one text: a low coach relation reason stops the scan and wins; otherwise the
            // last reason's text is kept, with the injury level and week label appended when that
            // reason is an injury. E.g. [LowEnergy, Injuried] with injuryLevel 2 yields the
            // injured text plus " (2 " and the week label and ")".
            for (int i = 0; i < unconvocabilityReasons.Count; i++)
            {
                if (unconvocabilityReasons[i] == PlayerUnconvocabilityReason.UnconvocableLowCoachRelation)
                {
                    covocationInfo = LanguageLabelManager.Instance().GetText(convocation.GetInfo(unconvocabilityReasons[i])).ToUpper();
                    break;
                }
				covocationInfo = LanguageLabelManager.Instance().GetText(convocation.GetInfo(unconvocabilityReasons[i])).ToUpper();  


                if (unconvocabilityReasons[i] == PlayerUnconvocabilityReason.UnconvocableInjuried)
                {
                    string injuryInfo = LanguageLabelManager.Instance().GetText("InjuredWeek").ToUpper();
                    covocationInfo = LanguageLabelManager.Instance().GetText(convocation.GetInfo(unconvocabilityReasons[i])).ToUpper() + " (" + mainPlayer.Data.Stats.injuryLevel + " " + injuryInfo + ")";
                }
            }

            covocation += covocationInfo;

            covocationInfo = string.Empty;

            // Same rule for reserve reasons: low coach relation wins, else the last reason's text.
            for (int i = 0; i < reserveReasons.Count; i++)
            {
                if (reserveReasons[i] == PlayerReserveReason.LowCoachRelation)
                {
                    covocationInfo = LanguageLabelManager.Instance().GetText(convocation.GetInfo(reserveReasons[i])).ToUpper();
                    break;
                }
                covocationInfo = LanguageLabelManager.Instance().GetText(convocation.GetInfo(reserveReasons[i])).ToUpper();

            }

            // Both texts are joined without a separator; when both are empty the player is shown
            // as regular.
            covocation += covocationInfo;

            if (covocation == string.Empty)
            {
                covocation = LanguageLabelManager.Instance().GetText("Regular").ToUpper();
            }

            center = "VS";

            // Caption override only; currButtonTitle is restored at the top of the next UpdateUI.
            if (convocationResult == PlayerConvocability.Unconvocable)
            {
                labelButton.text = LanguageLabelManager.Instance().GetText("notPicked").ToUpper();
                buttonPressedColor.SetColor(Color.red);
            }
            else if(convocationResult == PlayerConvocability.ConvocableReserve)
            {
                labelButton.text = LanguageLabelManager.Instance().GetText("reserve").ToUpper(); 
                buttonPressedColor.SetColor(Color.yellow);
            }
        }

        // "this." is needed because the local string of the same name shadows the label field.
        this.covocationInfo.text  = covocation;
        info.SetInfo(home, homeCHname, away, awayCHname, center);

        // When the match section was skipped, the lists are null and the result is
        // ConvocableRegular, so both hint animations stop.
        UpdateMedikit(convocationResult, unconvocabilityReasons);
        UpdateDrinks(convocationResult, unconvocabilityReasons);       
    }

    /// <summary>
    /// Requires an active match: crowd density and ambience come from a stadium configuration
    /// generated for it, the skill info is reinitialized and the wind animation restarts, which
    /// Deactivate stops.
    /// </summary>
    void UpdateMatchInfoUI()
    {
        MatchInPlayManagementData matchInPlay = MatchPlayer.GetInstance().ActiveMatchInPlay;
        
        StadiumConfiguration stadiumConfiguration = StadiumConfigurator.GenerateStadiumConfiguration(matchInPlay.match);

        matcConditionInfoManager.Crowd.SetCrowdLevel(stadiumConfiguration.CrowdDensity);
		matcConditionInfoManager.Weather.SetStadiumAmbience (stadiumConfiguration.AmbientId);
        skillManager.Initialize();
        matcConditionInfoManager.Wind.StartAnimation(WindConfigurator.WindSpeed);
        matchDiff.UpdateInfo();
    }

    /// <summary>
    /// Refreshes drink counts and pulses the drink grid only when low energy is among the reasons
    /// the player was not picked; the price label shows the drink's money price and the coin sprite
    /// is repositioned against it.
    /// </summary>
    void UpdateDrinks(PlayerConvocability convocationResult, List<PlayerUnconvocabilityReason> unconvocabilityReasons)
    {
        drinks.UpdateAllCount();
        if (convocationResult  == PlayerConvocability.Unconvocable && unconvocabilityReasons != null && unconvocabilityReasons.Contains(PlayerUnconvocabilityReason.UnconvocableLowEnergy))
        {
            drinks.StartTimedAnimations();
        }
        else
        {
            drinks.StopTimedAnimations();
        }

        labelPriceDrink.text = GameInfo.GetConsumable(drinks.GetConsumable().ID.GetHashCode()).MoneyPrice.ToStringMKVal();
        AdjustSpriteOnLabel(labelPriceDrink, spriteMoneyDrink);

    }

    /// <summary>
    /// Medikit counterpart of UpdateDrinks, pulsing only when an injury is among the reasons the
    /// player was not picked.
    /// </summary>
    void UpdateMedikit(PlayerConvocability convocationResult, List<PlayerUnconvocabilityReason> unconvocabilityReasons)
    {
        medikits.UpdateAllCount();
        if (convocationResult  == PlayerConvocability.Unconvocable && unconvocabilityReasons != null && unconvocabilityReasons.Contains(PlayerUnconvocabilityReason.UnconvocableInjuried))
        {
            medikits.StartTimedAnimations();
        }
        else
        {
            medikits.StopTimedAnimations();
        }  
        labelPriceMedikit.text = GameInfo.GetConsumable(medikits.GetConsumable().ID.GetHashCode()).MoneyPrice.ToStringMKVal();
        AdjustSpriteOnLabel(labelPriceMedikit, spriteMoneyMedikit);
    }

    /// <summary>
    /// Ignores removals of matches in play; any other update type refreshes the panel.
    /// </summary>
    void OnInfoUpdate(MatchPlayer.MatchesInPlayUpdateType updateType)
    {
        if (updateType != MatchPlayer.MatchesInPlayUpdateType.RemovedMatches)
        {
            UpdateUI();
            UpdateMatchInfoUI();
        }
    }

    void OnPlayerUpdate()
    {
    }

    public UIMatchInfo MatchInfo
    {
        get { return info; }
    }

    /// <summary>
    /// Switches to the day recap menu configuration.
    /// </summary>
    void OnBack(GameObject sender)
    {
        UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfDayRecap);
    }

    /// <summary>
    /// Places label and sprite side by side around the parent's origin with xPaddingLabel between
    /// them, assuming both are centered on their positions. E.g. sprite width 20, label width 60:
    /// label x = -10 - 5 = -15, sprite x = 5 + 30 = 35, so the label's right edge at 15 and the
    /// sprite's left edge at 25 are 10 apart. Does nothing if either is null.
    /// </summary>
    public void AdjustSpriteOnLabel(UILabel label, UISprite sprite)
    {
        if (label != null && sprite != null)
        {
            label.transform.localPosition = new Vector3(-sprite.localSize.x / 2 - xPaddingLabel/2, label.transform.localPosition.y, label.transform.localPosition.z);
            sprite.gameObject.transform.localPosition = new Vector3(xPaddingLabel / 2 + label.localSize.x / 2, sprite.gameObject.transform.localPosition.y, sprite.gameObject.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Tells the status menu to show the relation content in the bar configuration, then shows that
    /// configuration with an undo entry, passing the hash ids of the status menu and the shared
    /// nav-bar background.
    /// </summary>
    void OnLowCoachRelationshipPressed()
    {
        UIMenu.PageStatusMenuContent menu = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
        menu.SetContentGridToShow(StaticConf.Game.MenuConfiguratorId.ConfBar, "PageRelationContent");
        UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[] { "PageStatusMenuContent".GetHashCode(), "NavBarContentSharedBg".GetHashCode() });
    }
}

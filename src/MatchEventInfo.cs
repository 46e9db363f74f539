/*
 * Defines the data behind each event on the match selection page and maps it to the action run
 * when the event is played. MatchEventInfo is a ScriptableObject that holds display keys, a
 * prefab, lock settings and a command code. Subclasses override Init, ExecuteAction, IsLocked and
 * ForceHideMode to change its behaviour. GetCommand turns the command code into one of the nested
 * GameCommand classes in MatchEventInfoCommand, whose Execute opens the matching menu page or
 * starts play.
 */
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;
using Utils;
using UIMenu;

/// <summary>
/// Clase padre atraves de la cual se identifican los distintos eventos en la page de seleccion de partidos"
/// Aqui se tienen los datos de los eventos
/// </summary>
using GameLogic;

[System.Serializable]
public class MatchEventInfo : ScriptableObject
{
    public enum LOCK_MODE
    {
        HIDE = 1,
        COLORED = 2
    }
    
    public enum MatchInfoType
    {
        None = 0,
        Friendly,
        Normal,
        Training,
        SpecialEvent,
        Cup,
        SlotMachine,
        Multiplayer
    }

    public enum ParentAnchorType
    {
        LEFT,
        RIGHT,
    }

    public string iconName = string.Empty;
    public string titleKey = string.Empty;
    public string descKey = string.Empty;
    public string buttonTitleKey = string.Empty;

    public GameObject matchSelectorEventPrefab;
    public bool isLock;
    public Color particleColor;
    [SerializeField]
    private CompetitionMacroType[] competitionType;
    [SerializeField]
    public MatchInfoType type;
    [SerializeField]
    public ParentAnchorType parentType;
    public Vector3 position;

    [SerializeField]
    protected LOCK_MODE lockMode = LOCK_MODE.HIDE;

    /// <summary>
    /// Selects which nested command GetCommand builds. The default is playing a normal match.
    /// </summary>
    public MatchEventInfoCommand.MATCH_EVENT_CMD command = MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_NORMAL_MATCH;

    /// <summary>
    /// Filled by the first GetCommand call and reused after that.
    /// </summary>
    private GameCommand cmd = null;
    public virtual void Init()
    {

    }


    #region Command
    /// <summary>
    /// Builds the command on first use and returns the same instance on every later call, so
    /// changing the command field afterwards has no effect. The switch handles all five codes; only
    /// a value outside them leaves cmd null, and building is then attempted again on the next call.
    /// </summary>
    public GameCommand GetCommand()
    {
        if (cmd == null)
        {
            switch (command)
            {
                case MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_NORMAL_MATCH:
                    cmd = new MatchEventInfoCommand.MatchEventPlayCommand();
                    break;
                case MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_TRAINING:
                    cmd = new MatchEventInfoCommand.MatchEventTrainingCommand();
                    break;
                case MatchEventInfoCommand.MATCH_EVENT_CMD.PlAY_CHALLENGE:
                    cmd = new MatchEventInfoCommand.MatchEventChallengeCommand();
                    break;
                case MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_SLOTMACHINE:
                    cmd = new MatchEventInfoCommand.SlotMachineCommand(); 
                    break;
                case MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_MULTIPLAYER:
                    cmd = new MatchEventInfoCommand.MatchEventMultiplayerCommand();
                    break;
            }
        }

        return cmd;
    }
    #endregion

    #region Behabhour
    /// <summary>
    /// Subclasses put event-specific preparation here; the base event does nothing.
    /// </summary>
    public virtual void ExecuteAction ()
    {

    }

    /// <summary>
    /// Every event is visible unless a subclass overrides this.
    /// </summary>
    public virtual bool IsVisible()
    {
        return true; 
    }

    /// <summary>
    /// The base lock state comes straight from the serialized isLock flag. Several subclasses
    /// ignore the flag and compute their own state.
    /// </summary>
    public virtual bool IsLocked()
    {
        return isLock;
    }

    public LOCK_MODE LockMode
    {
        get { return lockMode; }
    }
    /// <summary>
    /// Overridden by subclasses that can change how they appear while locked.
    /// </summary>
    public virtual void ForceHideMode()
    {
    }
    #endregion

    #region CompetitionType
    /// <summary>
    /// Appends this event's competition types to the caller's list, in order. It does not clear the
    /// list or skip values already present, so calling it for several events builds one combined
    /// list.
    /// </summary>
    public void SetCompetitionType(ref List<CompetitionMacroType> competition)
    {
        for (int i = 0; i < competitionType.Length; ++i)
        {
            competition.Add(competitionType[i]);
        }
    }

    #endregion
}


//# COMMANDS
public class MatchEventInfoCommand
{

    /// <summary>
    /// Opens the multiplayer menu page, replacing the visible contents and pushing an undo step.
    /// </summary>
    public class MatchEventMultiplayerCommand : GameCommand
    {
        public override void Execute()
        {
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfPageMultiplayerMenu);
        }

        void Connect()
        {
            UIController.Menu.ShowPopup("PopupContentChooseWithIconMenu".GetHashCode(), new PopupMessageChooseWithIconParam()
            {
                atlasName = "StatNavAtlas_350",
                iconName = "bt_switch_nat",
                message = "Connect.",
                labelName = "Connect to Facebook.",
                callBackYes = OnConnect,
                yesEnabled = true,
                noEnabled = true
            });
        }

        void OnConnect()
        {
            if( UIMultiplayerUtils.LockScreen.Lock("connecting", "connecting") )
            {
            }
        }
        void Play()
        {
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfPageMultiplayerMenu);
        }
    }

    public class MatchEventTrainingCommand : GameCommand
    {
        public override void Execute()
        {
            // Opens the training menu page, in the same way as the multiplayer command.
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfTrainingMenu);
        }
    }

    public class MatchEventPlayCommand : GameCommand
    {
        public override void Execute()
        {
            // Hands over to the match selector page's OnPlay. The page is found by the hash of its
            // content name, which must match the id that page registered.
            UIController.Menu.GetMenuContent<UIMenu.PageMatchSelectorContent>("PageMatchSelectorContent".GetHashCode()).OnPlay();
        }
    }

    /// <summary>
    /// Entry point for the daily challenge. When the daily can be paid with money, it first marks
    /// the level failed if the challenge timer has stopped, then routes by challenge type. A match
    /// challenge checks that the main player can be called up, any other defined type opens the
    /// daily event page, and an undefined type does nothing.
    /// </summary>
    public class MatchEventChallengeCommand : GameCommand
    {
        public override void Execute()
        {
            if (Utils.Daily.CanAccessDaily(Utils.Daily.PaymentType.Money))
            {

                // The failed-level update happens before the current challenge type is read.
                if (!GameTimerHUB.Instance.IsTimerRunning(GameTimerComponentsInfo.ComponentsID.CHALLENGE))
                {
                    FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.FailedChallengeLevel();
                }

                //Verifico se ci sono problemi di energia
                if (FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallenge == ChallengeType.MATCH)
                {
                    FootballManagement.Player player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
                        
                    System.Collections.Generic.List<PlayerUnconvocabilityReason> unconvocabilityReason;
                    System.Collections.Generic.List<PlayerReserveReason> reserveReason;
                    // Checks call-up against the player's own club, with energy checking on and
                    // the coach relation ignored. Only the unconvocability reasons are used
                    // afterwards.
                    ConvocationRuler.GetPlayerConvocability(player, player.Club,
                                                            ConvocationCoachMode.DontCheckCoachRelation,
                                                            ConvocationEnergyMode.CheckEnergy,
                                                            StaticConf.Management.ConfederationIds.Friendly,
                                                            out unconvocabilityReason, out reserveReason);

                    bool isInjured = unconvocabilityReason.Contains(PlayerUnconvocabilityReason.UnconvocableInjuried);
                    bool hasLowEnergy = unconvocabilityReason.Contains(PlayerUnconvocabilityReason.UnconvocableLowEnergy);

                    if (isInjured || hasLowEnergy)
                    {
                        string message;

                        // When the player is both injured and low on energy, the injury message
                        // wins, so only one popup appears.
                        if (isInjured)
                        {
                            message = LanguageLabelManager.Instance().GetText("eventTutorialInjuriedPage");
                        }
                        else
                        {
                            message = LanguageLabelManager.Instance().GetText("eventTutorialEnergyPage");
                        }

                        UIController.Menu.ShowPopup("PopupContentOk".GetHashCode(), new PopupMessageOkParam() { message = message });
                    }

                    else
                    {
                        // A player who can be called up enters the same play flow that
                        // MatchEventPlayCommand uses.
                        UIController.Menu.GetMenuContent<UIMenu.PageMatchSelectorContent>("PageMatchSelectorContent".GetHashCode()).OnPlay();
                    }
                }

                //Atrimenti se posso giocare al daily event
                else if (FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallenge != ChallengeType.UNDEFINED)
                {
                    UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfDailyEvent);
                }
            }
            else
            {
                // Without access, the shared cannot-access message for money payment is shown
                // instead.
                Utils.Daily.ShowCantAccessDaily(Utils.Daily.PaymentType.Money);
            }
        }
    }

    public class SlotMachineCommand : GameCommand
    {

        public override void Execute()
        {
            // Opens the bar page with the slot machine content added to it.
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[] { "SlotMachineContent".GetHashCode() });
        }
    }

    /// <summary>
    /// The codes selectable in the inspector; GetCommand maps each one to a nested command.
    /// </summary>
    public enum MATCH_EVENT_CMD
    {
        PLAY_TRAINING,
        PLAY_NORMAL_MATCH,
        PlAY_CHALLENGE,
        PLAY_SLOTMACHINE,
        PLAY_MULTIPLAYER,
    }
}

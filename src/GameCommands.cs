/*
 * Command objects that the game's UI and state machine run to drive a match, training or tutorial
 * session. Each command takes its collaborators (game loop, simulator, timing plugin, action
 * controller and similar) in its constructor and does its work in Execute. Some commands also read
 * named properties set on them through HasProp/GetProp. Several commands force the simulator's
 * next phase by building SoccerSpecialRules and handing them to the director, but only while the
 * director reports NoWaitingActor. The training and tutorial init commands store a start command
 * in a static field of an FSM state before calling InitGame, so the start step follows from init.
 * The finalizers only set fields to null.
 */
using UnityEngine;
using MatchSimulator;
using GameLogic;
using Commentary;
using MatchDataConverter;
using FootballManagement;
using GameModes;
using GameplayCamera;

/// <summary>
/// Pauses the loop through PauseGameWithoutChangeState and halts the action timeout, leaving the
/// match state as it is; ResumeMatchWithputChangeStateCommand undoes it.
/// </summary>
public class PauseMatchWithputChangeStateCommand : GameCommand
{
    private GameLoop gameLoop;
    private ActionController actionController;
    private ActionTimeout actionTimeout;

    public PauseMatchWithputChangeStateCommand(GameLoop gameLoop, ActionController actionController)
    {
        this.gameLoop = gameLoop;
        this.actionController = actionController;
        // The timeout is looked up once from the shared component registry by its hashed ID, so
        // that component must be registered before this command is constructed.
        actionTimeout = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
    }

    public override void Execute()
    {
        gameLoop.PauseGameWithoutChangeState();
        actionTimeout.WaitPause();

        // The resume command decides whether to re-enable by checking DisabledByUser, not enabled.
        if (actionController.enabled)
        {
            actionController.Disable();
        }
    }

    ~PauseMatchWithputChangeStateCommand()
    {
        gameLoop = null;
        actionController = null;
        actionTimeout = null;
    }
}

/// <summary>
/// Forces the simulator to play a chosen phase category, and optionally a specific phase, for the
/// team of one human player.
/// </summary>
public class PlayLastChanceCommand : GameCommand
{
    public const string PROPERTY_CATEGORY_ID = "prop_cat_id";
    public const string PROPERTY_PHASE_ID = "prop_phase_id";
    public const string PROPERTY_BYPASS_INACTIVITY = "prop_bypass_inactivity";

    /// <summary>
    /// Written into the player's Inactivity only when bypass is off; with bypass on, the player is
    /// forced by ID instead.
    /// </summary>
    private const float INACTIVITY = 100.0f;
    
    private Simulator simulator;
    private Actor mainHumanTeamActor;
    private Actor mainHumanActor;
    private int phaseCategoryId = -1;
    private int phaseId = -1;
    private bool bypassInactivity;

    /// <summary>
    /// The shorter overloads default the phase category and phase to -1 and bypass to false; with
    /// category -1 and no category property set, Execute does nothing.
    /// </summary>
    public PlayLastChanceCommand(Simulator simulator, int playerId) : this(simulator, playerId, -1, -1, false) { }
    public PlayLastChanceCommand(Simulator simulator, int playerId, int phaseCategoryId) : this(simulator, playerId, phaseCategoryId, -1, false) { }
    public PlayLastChanceCommand(Simulator simulator, int playerId, int phaseCategoryId, int phaseId) : this(simulator, playerId, phaseCategoryId, phaseId, false) { }

    public PlayLastChanceCommand(Simulator simulator, int playerId, int phaseCategoryId, int phaseId, bool bypassInactivity)
    {
        this.simulator = simulator;
        this.phaseCategoryId = phaseCategoryId;
        this.phaseId = phaseId;
        this.bypassInactivity = bypassInactivity;

        // If several humans share playerId, the last one found wins; if none matches, both actor
        // fields stay null and Execute does nothing.
        Actor[] humans = simulator.GetActorsByFlags((int)PlayerFlags.Human).ToArray();
        for (int i = 0; i < humans.Length; i++)
        {
            if (humans[i].ID == playerId)
            {
                mainHumanActor = humans[i];
            }       
        }

        if (mainHumanActor != null)
        {
            Actor[] allTeamActors = simulator.GetAllActors();
            for (int i = 0; i < allTeamActors.Length; i++)
            {
                // The team is the actor whose GetActorByID finds the player; if several match, the
                // last one is kept.
                if (allTeamActors[i].GetActorByID(mainHumanActor.ID) != null)
                {
                    mainHumanTeamActor = allTeamActors[i];
                }
            }
        }
    }

    public override void Execute()
    {
        // Because && short-circuits, ReadConfiguration runs only when both actors were found.
        if (mainHumanActor != null && mainHumanTeamActor != null && ReadConfiguration())
        {
            if (!bypassInactivity)
            {
                ((SimulatorPlayerData)mainHumanActor.ActorData).Inactivity = INACTIVITY;
            }
            SoccerDirectorData.SoccerSpecialRules rules = new SoccerDirectorData.SoccerSpecialRules();
            rules.forcePhaseCategory = phaseCategoryId;
            rules.forcePhaseId = phaseId;
            rules.forceTeamId = mainHumanTeamActor.ID;
            // Example: bypass true with player ID 7 gives forcePlayerId 7 and leaves Inactivity
            // unchanged; bypass false gives -1 and sets Inactivity to 100.
            rules.forcePlayerId = bypassInactivity ? mainHumanActor.ID : -1;
            rules.forceExpirationCounter = 1;
            rules.forceExpiration = true;

            // If the director is waiting on an actor, the rules are dropped, not queued, although
            // Inactivity may already have been changed above.
            if (simulator.DirectorStatus == DirectorInternalStatus.NoWaitingActor)
                ((SoccerDirectorData)simulator.DirectorData).SetSpecialRules(rules);
        }
    }

    private bool ReadConfiguration()
    {
        // Property values override the constructor values and are written back into the fields, so
        // a value read here still applies on later Execute calls even after the property is gone.
        phaseCategoryId = HasProp(PROPERTY_CATEGORY_ID) ? (int)GetProp(PROPERTY_CATEGORY_ID) : phaseCategoryId;
        phaseId = HasProp(PROPERTY_PHASE_ID) ? (int)GetProp(PROPERTY_PHASE_ID) : phaseId;
        bypassInactivity = HasProp(PROPERTY_BYPASS_INACTIVITY) ? (bool)GetProp(PROPERTY_BYPASS_INACTIVITY) : bypassInactivity;

        // Only the category decides success; a phaseId of -1 is passed on unchanged.
        return (phaseCategoryId != -1 ? true : false);
    }

    ~PlayLastChanceCommand()
    {
        mainHumanActor = null;
    }
}

/// <summary>
/// Disables the game loop component, if one was given, and then leaves the game mode.
/// </summary>
public class QuitMatchCommand : GameCommand
{
    private GameLoop gameLoop;

    public QuitMatchCommand(GameLoop gameLoop)
    {
        this.gameLoop = gameLoop;
    }

    public override void Execute()
    {
        if (gameLoop != null)
        {
            gameLoop.enabled = false;
        }
        // Runs even when gameLoop is null.
        ZenmeLorGameModeLauncher.Instance.ExitMode();
    }

    ~QuitMatchCommand()
    {
        gameLoop = null;
    }
}

/// <summary>
/// Resumes the loop without a state change and lets the action timeout continue.
/// </summary>
public class ResumeMatchWithputChangeStateCommand : GameCommand
{
    private GameLoop gameLoop;
    private ActionController actionController;
    private ActionTimeout actionTimeout;

    public ResumeMatchWithputChangeStateCommand(GameLoop gameLoop, ActionController actionController)
    {
        this.gameLoop = gameLoop;
        this.actionController = actionController;
        actionTimeout = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
    }

    public override void Execute()
    {
        gameLoop.ResumeGameWithoutChangeState();
        actionTimeout.WaitResume();

        // Enables the controller only when DisabledByUser is true; a controller that is disabled
        // while that flag is false stays disabled.
        if (actionController.DisabledByUser)
        {
            actionController.Enable();
        }
    }

    ~ResumeMatchWithputChangeStateCommand()
    {
        gameLoop = null;
        actionController = null;
        actionTimeout = null;
    }
}

/// <summary>
/// Shows or hides the pooled player model in a fixed close-up, controlled by the OPTION_SHOW
/// property.
/// </summary>
public class RewardShowPlayerCommand : GameCommand
{
    public const string OPTION_SHOW = "RewardShowPlayerCommand_opt_show";

    private Camera mainCamera;
    private PlayerConfiguration playerConf;
    private PlayerRenderersCtrl playerRend;
    private AI.Player playerAI;

    public RewardShowPlayerCommand()
    {
        mainCamera = GameplayComponents.Instance.GetObjectComponent<Camera>(StaticConf.GameComponentsID.MainCamera);
        // The player object is fetched and released straight away; only its three components are
        // kept, and Execute works on those later.
        GameObject playerPrefabRender = MatchResourcesManager.Instance.GetObjectByID("Player");
        playerConf = playerPrefabRender.GetComponent<PlayerConfiguration>();
        playerRend = playerPrefabRender.GetComponent<PlayerRenderersCtrl>();
        playerAI = playerPrefabRender.GetComponent<AI.Player>();
        MatchResourcesManager.Instance.ReleaseObject(playerPrefabRender);
    }

    public override void Execute()
    {
        // If the option is absent, the player is hidden.
        bool showPlayer = HasProp(OPTION_SHOW) ? (bool)GetProp(OPTION_SHOW) : false;

        if (showPlayer)
        {
            GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects).Selected.SetEffect(false);

            GameplayCameraManager camManager = GameplayComponents.Instance.GetObjectComponent<GameplayCameraManager>(StaticConf.GameComponentsID.CameraManager);
            // Switches the camera to the NoMove behaviour before it is placed by hand below.
            camManager.CameraBehaviorManager.behaviorManager.SetActiveBehavior(StaticConf.CameraBehavior.BehaviorID.NoMove, mainCamera, null, null);

            StadiumLoaderAssistant.Instance.Hide();

            // The model is placed at the world origin. The camera sits at (-0.2, 1.2, 3) and is
            // turned 180 degrees about Y, so it looks back along -Z toward the model about 3 units
            // away.
            playerConf.transform.position = Vector3.zero;
            playerConf.transform.rotation = Quaternion.identity;

            // Each call with show set raises depth by one more, and nothing here lowers it. With
            // CameraClearFlags.Nothing the camera does not clear, so it draws over what
            // lower-depth cameras rendered.
            mainCamera.depth ++;
            mainCamera.clearFlags = CameraClearFlags.Nothing;
            mainCamera.transform.position = new Vector3(-0.2f, 1.2f, 3);
            // A clip range of 2 to 10 keeps the model, about 3 units away, inside the frustum and
            // cuts off scene geometry beyond 10 units.
            mainCamera.nearClipPlane = 2;
            mainCamera.farClipPlane = 10;
            mainCamera.fieldOfView = 52f;

            mainCamera.transform.eulerAngles = new Vector3(0, 180, 0);

            mainCamera.GetComponent<PostEffect>().enabled = false;

            ShadingCenter.Instance.mainLight.position = new Vector3(50, 50, 70); 
        }

        // These steps run for both show and hide: hiding turns the camera and model off, and in
        // both cases the pose is reset and the renderers are uncombined.
        mainCamera.enabled = showPlayer;
        mainCamera.gameObject.SetActive(showPlayer);
        playerAI.ResetPose();
        playerRend.SetCombined(false);
        playerRend.SetVisible(showPlayer);
        playerRend.gameObject.SetActive(showPlayer);
    }

    ~RewardShowPlayerCommand()
    {
        mainCamera = null;
        playerConf = null;
        playerRend = null;
    }
}

/// <summary>
/// Derives pacing and pitch deltas from the main player's opportunity bonuses and writes them into
/// one human actor's simulator data.
/// </summary>
public class SetDeltaPacingCommand : GameCommand
{
    private InGameEnergy m_inGameEnergy;
    private Actor m_mainHumanActor;
    private float m_deltaPacing;
    private float m_deltaPitch;
    private bool m_isDeltasSetted = false;

    public SetDeltaPacingCommand(Simulator simulator, int playerId)
    {
        // Execute requires that a human with playerId was found here; if several share the ID, the
        // last one is used.
        Actor[] humans = simulator.GetActorsByFlags((int)PlayerFlags.Human).ToArray();
        for (int i = 0; i < humans.Length; i++)
        {
            if (humans[i].ID == playerId)
            {
                m_mainHumanActor = humans[i];
            }
        }
    }

    private void LoadDeltas()
    {
        // The bonuses are read again on every Execute, so changes to the main player between runs
        // are picked up.
        FootballManagement.Player player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
        float aPower = player.OpportunitiesAttackBonus;
        float dPower = player.OpportunitiesDefenseBonus;
        float gPace = player.OpportunitiesOverallBonus;

        m_deltaPacing = gPace;
        // Pitch is attack over defence, each plus one: attack 0.2 and defence 0.1 give 1.2 / 1.1 ≈
        // 1.09, and equal bonuses give 1.
        m_deltaPitch = (1.0f + aPower) / (1.0f + dPower);
        // Evaluated left to right, this adds aPower * dPower / 2: with overall 0.5, attack 0.2 and
        // defence 0.1, the pacing is 0.5 + 0.01 = 0.51.
        m_deltaPacing = m_deltaPacing + 2 * aPower / 2 * dPower / 2;
        m_isDeltasSetted = true;
    }


    public override void Execute()
    {
        LoadDeltas();
        // The data is read, changed and written back with SetActorData.
        SimulatorPlayerData data = (SimulatorPlayerData)m_mainHumanActor.GetActorData();
        data.DeltaPacing = m_deltaPacing;
        data.DeltaPitch = m_deltaPitch;
        m_mainHumanActor.SetActorData(data);
    }
}

/// <summary>
/// Applies one pacing value to the in-game energy system and to every human actor captured at
/// construction.
/// </summary>
public class SetPacingCommand : GameCommand
{
    public const string _PROP_PACING = "set_pacing_cmd_prop_pacing";

    private InGameEnergy inGameEnergy;
    private Actor[] humans;

    public SetPacingCommand(Simulator simulator, InGameEnergy inGameEnergy)
    {
        this.inGameEnergy = inGameEnergy;
        // The human list is fixed at construction; humans that appear in the simulator later are
        // not updated.
        humans = simulator.GetActorsByFlags((int)PlayerFlags.Human).ToArray();
    }

    public override void Execute()
    {
        // The pacing property must be set before Execute, because this line reads it without a
        // HasProp check.
        float pacing = (float)GetProp(_PROP_PACING);
        inGameEnergy.SetPacing(pacing);

        for (int i = 0; i < humans.Length; i++)
        {
            ((SimulatorPlayerData)humans[i].ActorData).Pacing = pacing;
        }  
    }

    ~SetPacingCommand()
    {
        humans = null;
        inGameEnergy = null;
    }
}

/// <summary>
/// Sends one timing value to both the match timing plugin and the commentary engine; without the
/// property, Execute does nothing.
/// </summary>
public class SetTimingCommand : GameCommand
{
    public const string _PROP_TIME = "set_timing_cmd_prop_time";

    private GamePluginMatchTiming matchTiming;
    private CommentaryEngine commEngine;

    public SetTimingCommand(GamePluginMatchTiming matchTiming, CommentaryEngine commEng)
    {
        this.matchTiming = matchTiming;
        this.commEngine = commEng;
    }

    public override void Execute()
    {
        if (HasProp(_PROP_TIME))
        {
            matchTiming.SetMatchTiming((float)GetProp(_PROP_TIME));
            commEngine.SetTiming((float)GetProp(_PROP_TIME));
        }
    }

    ~SetTimingCommand()
    {
        matchTiming = null;
    }
}

public class SkipMatchCommand : GameCommand
{
    private GameLoop gameLoop;
    private GamePluginMatchTiming matchTiming;
    private CommentaryEngine commEngine;
    private InGameEnergy inGameEnergy;
    private Simulator simulator;
    private FootballPlayerMatchPerformance playerPerformance;
    private ActionController actionController;
    private MainPlayerSubstitutioner mpSubber;
    private ActionTimeout actionTimeout;

    private bool skipped;

    public SkipMatchCommand(GamePluginMatchTiming matchTiming, GameLoop gameLoop, CommentaryEngine commEngine, InGameEnergy inGameEnergy, Simulator simulator, FootballPlayerMatchPerformance playerPerformance, ActionController actionController, MainPlayerSubstitutioner mpSubber)
    {
        this.gameLoop = gameLoop;
        this.matchTiming = matchTiming;
        this.commEngine = commEngine;
        this.inGameEnergy = inGameEnergy;
        this.simulator = simulator;
        this.playerPerformance = playerPerformance;
        this.actionController = actionController;
        this.mpSubber = mpSubber;
        actionTimeout = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
    }

    public override void Execute()
    {
        // The skip sequence runs only on the first Execute; every call, including later ones, ends
        // with ContinueGame.
        if (!skipped)
        {
            skipped = true;

            // Timing is set to 0 before the loop and the commentary are skipped.
            matchTiming.SetMatchTiming(0.0f);
            gameLoop.SkipGame();
            commEngine.SkipGame();

            // Finds the team the main player is in for the active match and benches them only if
            // they are still playing, filling the role at random.
            MatchInPlayTeamData currentMatch = MatchPlayer.GetInstance().ActiveMatchInPlay.TeamPlayerPlaysIn(ManagementDataManager.GetInstance().MainPlayer);
            PlayerInMatch playerInMatch = currentMatch.GetConvocatedPlayer(ManagementDataManager.GetInstance().MainPlayer);
            if (playerInMatch.Status == PlayerStatusInMatch.Playing)
            {
                currentMatch.SendPlayerToBenchAndRandomReplaceRole(ManagementDataManager.GetInstance().MainPlayer.Data.HashCode, SubstitutionReason.PlayerAskedForIt);
            }

            mpSubber.Deactivate();

            inGameEnergy.Deactivate();

            // Records the simulator's match time at the moment of the skip.
            playerPerformance.skipTime = ((SimulatorMatchData)simulator.MatchData).MatchTime;

            actionController.InterruptAction();

            MatchAudioDirector.Instance.SkipGame();

            actionTimeout.WaitStop();
        }

        gameLoop.ContinueGame();
    }

    ~SkipMatchCommand()
    {
        matchTiming = null;
        gameLoop = null;
        commEngine = null;
        inGameEnergy = null;
        simulator = null;
        playerPerformance = null;
        actionController = null;
        mpSubber = null;
        actionTimeout = null;
    }
}

/// <summary>
/// Sets match timing to 0.11 before starting the loop; the train and tutorial init commands use the
/// same value.
/// </summary>
public class StartMatchCommand : GameCommand
{
    private GameLoop gameLoop;
    private GamePluginMatchTiming matchTiming;

    public StartMatchCommand(GamePluginMatchTiming matchTiming, GameLoop gameLoop)
    {
        this.gameLoop = gameLoop;
        this.matchTiming = matchTiming;
    }

    public override void Execute()
    {
        matchTiming.SetMatchTiming(0.11f);
        gameLoop.StartGame();
    }

    ~StartMatchCommand()
    {
        matchTiming = null;
        gameLoop = null;
    }
}

public class StopMatchCommand : GameCommand
{
    private GameLoop gameLoop;

    public StopMatchCommand(GameLoop gameLoop)
    {
        this.gameLoop = gameLoop;
    }

    public override void Execute()
    {
        gameLoop.StopGame();
    }

    ~StopMatchCommand()
    {
        gameLoop = null;
    }
}

/// <summary>
/// Hides one UI content ID and then shows another; the private parameterless constructor means both
/// IDs must be given.
/// </summary>
public class SwitchContentCommand : GameCommand
{
    private int contentToHide;
    private int contentToShow;

    private SwitchContentCommand() { }

    public SwitchContentCommand(int iContentToHide, int iContentToShow)
    {
        contentToHide = iContentToHide;
        contentToShow = iContentToShow;
    }

    public override void Execute()
    {
        UIController.Menu.HideContents(new int[] { contentToHide });
        UIController.Menu.ShowContents(new int[] { contentToShow });
    }
}

/// <summary>
/// Prepares a training session: it builds special rules from the scheduled training data, sets the
/// schema index range, resets the schedule and initialises the loop.
/// </summary>
public class TrainInitCommand : GameCommand
{
    private Simulator simulator;
    private GameLoop gameLoop;
    private GamePluginMatchTiming matchTiming;

    public TrainInitCommand(Simulator simulator, GameLoop gameLoop, GamePluginMatchTiming matchTiming, InGameEnergy inGameEnergy)
    {
        this.simulator = simulator;
        this.gameLoop = gameLoop;
        this.matchTiming = matchTiming;
    }

    public override void Execute()
    {
        SoccerDirectorData.SoccerSpecialRules rules = new SoccerDirectorData.SoccerSpecialRules();
        // When loadFirstSchema is set, the level is forced to 0; otherwise the stored training
        // level is used.
        int level = ScheduledEnhancedTraining.Instance.CurrentData.loadFirstSchema ? 0 : ScheduledEnhancedTraining.Instance.CurrentData.level;
        DbToSimConverter.ConvertTrainingDataToSpecialRules(ScheduledEnhancedTraining.Instance.CurrentData, level, ref rules, ScheduledEnhancedTraining.Instance.CurrentData.category);
   
        // The rules reach the director only if it is not waiting on an actor, but the schema index
        // range below is always written to the simulator configuration.
        if (simulator.DirectorStatus == DirectorInternalStatus.NoWaitingActor)
            ((SoccerDirectorData)simulator.DirectorData).SetSpecialRules(rules);

        SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.SchemaExtractMinIndexRange, rules.minSchemaExtractIndex);
        SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.SchemaExtractMaxIndexRange, rules.maxSchemaExtractIndex);

        matchTiming.SetMatchTiming(0.11f);
        // Reset runs only after every read of CurrentData above.
        ScheduledEnhancedTraining.Instance.Reset();
        // The start command goes into a static field of the train-start FSM state before InitGame
        // runs, and it starts this same game loop.
        FSMStates.FSMStateTrainStart.startCommand = new TrainStartCommand(gameLoop);
        gameLoop.InitGame(simulator);
    }

    ~TrainInitCommand()
    {
        simulator = null;
        gameLoop = null;
        matchTiming = null;
    }
}


/// <summary>
/// Reports a Failure game event; the events component is looked up on each Execute rather than in a
/// constructor.
/// </summary>
public class TrainSkipCommand : GameCommand
{
    private FootballGameEvents gameEvents;
    
    public TrainSkipCommand()  {}

    public override void Execute()
    {
        gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        gameEvents.NotifyEvent(GameEvent.Failure);
    }

    ~TrainSkipCommand()
    {
        gameEvents = null;
    }
}

/// <summary>
/// Created by TrainInitCommand; it starts the loop without touching timing, which the init command
/// has already set to 0.11.
/// </summary>
public class TrainStartCommand : GameCommand
{
    private GameLoop gameLoop;

    public TrainStartCommand(GameLoop gameLoop)
    {
        this.gameLoop = gameLoop;
    }

    public override void Execute()
    {
        gameLoop.StartGame();
    }

    ~TrainStartCommand()
    {
        gameLoop = null;
    }
}

/// <summary>
/// Follows the same flow as TrainInitCommand without special rules or training data: set timing,
/// store the tutorial start command, then initialise the loop.
/// </summary>
public class TutorialInitCommand : GameCommand
{
    private Simulator simulator;
    private GameLoop gameLoop;
    private GamePluginMatchTiming matchTiming;

    public TutorialInitCommand(Simulator simulator, GameLoop gameLoop, GamePluginMatchTiming matchTiming, InGameEnergy inGameEnergy)
    {
        this.simulator = simulator;
        this.gameLoop = gameLoop;
        this.matchTiming = matchTiming;
    }

    public override void Execute()
    {
        matchTiming.SetMatchTiming(0.11f);
        FSMStates.FSMStateTutorialStart.startCommand = new TutorialStartCommand(gameLoop);
        gameLoop.InitGame(simulator);
    }

    ~TutorialInitCommand()
    {
        simulator = null;
        gameLoop = null;
        matchTiming = null;
    }
}


public class TutorialStartCommand : GameCommand
{
    private GameLoop gameLoop;

    public TutorialStartCommand(GameLoop gameLoop)
    {
        this.gameLoop = gameLoop;
    }

    public override void Execute()
    {
        gameLoop.StartGame();
    }

    ~TutorialStartCommand()
    {
        gameLoop = null;
    }
}

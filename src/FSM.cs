/*
 * Exposes one lazily created game state machine to the rest of the code. Init registers a factory
 * for each known state id and has the JSON configurator build the FSMSystem; ids the config names
 * but the registry lacks become plain unmanaged states. Run then enters the "intro" state once,
 * and after that ChangeState, Evolve, the current-state properties and Subscribe forward to the
 * built system. The order Init, then Run, then everything else is required: before Init the system
 * field is null, and before Run there is no current state.
 */
using System;
using FSMStates;

public sealed class FSM
{
    /// <summary>
    /// Created on first access to Instance and never replaced or cleared.
    /// </summary>
    private static FSM instance;
    private FSMSystem fsmSystem;
    /// <summary>
    /// Set only after Build yields a system, so a repeated Init call does nothing.
    /// </summary>
    private bool      initialized;

    private FSM()
    {
    }

    ~FSM()
    {
    }
    
    public void Init()
    {
        if (!initialized)
        {
            FSMConfigurator configurator = new FSMJsonConfigurator("Conf/FSM/football_fsm_v2");
            FSMStateBuilder stateBuilder = new FSMStateBuilder();

            // Each key must equal both the state_id used in the config and the id the factory's
            // state passes to its own base constructor, or transitions to that state will not
            // resolve; Dictionary.Add throws on a repeated key.
            stateBuilder.AddRegistryEntry("intro", FSMStateIntro.Create);
            stateBuilder.AddRegistryEntry("commentary", FSMStateCommentary.Create);
            stateBuilder.AddRegistryEntry("action", FSMStateAction.Create);
            stateBuilder.AddRegistryEntry("match_start", FSMStateMatchStart.Create);
            stateBuilder.AddRegistryEntry("match_end", FSMStateMatchEnd.Create);
            stateBuilder.AddRegistryEntry("match_reward", FSMStateMatchReward.Create);
            stateBuilder.AddRegistryEntry("check_competition_won", FSMStateCheckCompetitionWon.Create);
            stateBuilder.AddRegistryEntry("match_pause", FSMStateMatchPause.Create);
            stateBuilder.AddRegistryEntry("match_break", FSMStateMatchBreak.Create);
            stateBuilder.AddRegistryEntry("train_start", FSMStateTrainStart.Create);
            stateBuilder.AddRegistryEntry("train_end", FSMStateTrainEnd.Create);
            stateBuilder.AddRegistryEntry("tutorial_start", FSMStateTutorialStart.Create);
            stateBuilder.AddRegistryEntry("tutorial_end", FSMStateTutorialEnd.Create);
            stateBuilder.AddRegistryEntry("loading_main_menu", FSMStateLoadingMainMenu.Create);
            stateBuilder.AddRegistryEntry("loading_game_menu", FSMStateLoadingGameMenu.Create);
            stateBuilder.AddRegistryEntry("loading_game_mode", FSMStateLoadingGameMode.Create);
            stateBuilder.AddRegistryEntry("challengeTraining_start", FSMStateChallengeTrainingStart.Create);
            stateBuilder.AddRegistryEntry("challengeTraining_end", FSMStateChallengeTrainingEnd.Create);
            stateBuilder.AddRegistryEntry("multiplayerTraining_end", FSMStateMultiplayerTrainEnd.Create);
            stateBuilder.AddRegistryEntry("multiplayerMatch_end", FSMStateMultiplayerMatchEnd.Create);

            stateBuilder.AddRegistryEntry("main_menu", FSMStateMainMenu.Create);
            stateBuilder.AddRegistryEntry("game_menu", FSMStateGameMenu.Create);
            stateBuilder.AddRegistryEntry("new_game_menu", FSMStateNewGame.Create);
            stateBuilder.AddRegistryEntry("pre_main_menu", FSMStatePreMainMenu.Create);
            stateBuilder.AddRegistryEntry("achievements_menu", FSMStateAchievements.Create);
            stateBuilder.AddRegistryEntry("options_menu", FSMStateOptions.Create);
            stateBuilder.AddRegistryEntry("other_games_menu", FSMStateOtherGames.Create);

            stateBuilder.AddRegistryEntry("game_menu_init", FSMStateGameMenuInit.Create);
            stateBuilder.AddRegistryEntry("train_menu_init", FSMStateTrainMenuInit.Create);
            stateBuilder.AddRegistryEntry("status_menu_init", FSMStateStatusMenuInit.Create);
            stateBuilder.AddRegistryEntry("train_coach_menu_init", FSMStateTrainCoachMenuInit.Create);
            stateBuilder.AddRegistryEntry("offers_menu_init", FSMStateOffersMenuInit.Create);
            stateBuilder.AddRegistryEntry("new_game_menu_init", FSMStateNewGameMenuInit.Create);
            stateBuilder.AddRegistryEntry("event_menu_init", FSMStateEventMenuInit.Create);
            stateBuilder.AddRegistryEntry("multiplayer_game_menu_init", FSMStateMultiplayerGameMenuInit.Create);

            stateBuilder.AddRegistryEntry("multiplayerMatch_end_recap", FSMStateMultiplayerMatchEndRecap.Create); 
            stateBuilder.AddRegistryEntry("EMPTY_STATE_DEBUG_MEM", FSMStateEmptyScene.Create); 

            // Build makes one state per configured id, using the registered factory where one
            // exists.
            fsmSystem = configurator.Build(stateBuilder);

            if (fsmSystem != null)
            {
                initialized = true;
            }
        }
    }

    public void Run()
    {
        if (fsmSystem != null && !fsmSystem.IsInitialized())
        {
            // The "intro" state must be in the config, because the system enters it without a null
            // check. This runs only once, since IsInitialized is true afterwards.
            fsmSystem.Init("intro", new FSMConsistencyCheck());
        }
    }
    
    public static FSM Instance
    {
        get
        {
            // Lazy creation with no locking; the first caller creates the instance that all later
            // callers share.
            if (instance == null)
            {
                instance = new FSM();
            }

            return instance;
        }
    }

    public bool Initialized
    {
        get { return initialized; }
    }

    /// <summary>
    /// The system ignores unknown ids and transitions the current state does not allow; calls made
    /// during another transition are queued.
    /// </summary>
    public void ChangeState(string stateId)
    {
        fsmSystem.ChangeState(stateId);
    }
    
    /// <summary>
    /// Moves to the first target listed for the current state in the config.
    /// </summary>
    public void Evolve()
    {
        fsmSystem.NextState();
    }

    public int CurrentStateHash
    {
        get { return fsmSystem.GetCurrentStateHash(); }
    }

    public FSMState CurrentState
    {
        get { return fsmSystem.GetCurrentState(); }
    }

    public FSMSystem System
    {
        get { return fsmSystem; }
    }

    /// <summary>
    /// Returns null when an observer with the same hash code is already subscribed.
    /// </summary>
    public IDisposable Subscribe(IObserver<int> observer)
    {
        return fsmSystem.Subscribe(observer);
    }
}

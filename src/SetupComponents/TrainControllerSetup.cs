/*
 * Controller setup steps for each mode; they differ only in which plugins the new GameController
 * gets and which named states the game loop uses. Tutorial registers just the match timing plugin,
 * and the three training kinds add the training score checker. Both match kinds register the
 * timing plugin, the commentary engine and the coach, so CommentaryEngineSetup and a set coach
 * must come first. Only tutorial and match kinds set a pause state, and only match kinds set a
 * break state. Multiplayer kinds differ from their single-player counterparts only in the stop
 * state name.
 */
namespace SetupComponents
{
    /// <summary>
    /// Tutorial controller: only the timing plugin, and the only step using tutorial_* state names,
    /// including a pause state.
    /// </summary>
    public class TutorialControllerSetup : GameControllerSetup
    {
        private TutorialControllerSetup()
        {

        }

        /// <summary>
        /// Like every step's ID, this is the hash of the class-name string, matching the hash the
        /// sequencer takes of a sequence entry with the same text.
        /// </summary>
        private static readonly int id = "TutorialControllerSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static TutorialControllerSetup Create()
        {
            return new TutorialControllerSetup();
        }

        protected override void RegisterPlugins(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.gameController.RegisterPlugin(setupComponents.gamePluginMatchTiming);
        }

        /// <summary>
        /// State names are passed as plain strings, so each must match a state the game loop knows;
        /// a misspelt name is not checked here.
        /// </summary>
        protected override void SetGameLoopStates(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupComponents.gameLoop.SetOnStartState("tutorial_start");
            setupComponents.gameLoop.SetOnPauseState("tutorial_pause");
            setupComponents.gameLoop.SetOnStopState("tutorial_end");
            setupComponents.gameLoop.SetOnUpdateState("tutorial_running");
        }
    }

    /// <summary>
    /// Same plugins and start and update states as TrainControllerSetup; only the stop state
    /// differs, naming a multiplayer-specific end.
    /// </summary>
    public class MultiplayerTrainControllerSetup : GameControllerSetup
    {
        private MultiplayerTrainControllerSetup()
        {

        }

        private static readonly int id = "MultiplayerTrainControllerSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static MultiplayerTrainControllerSetup Create()
        {
            return new MultiplayerTrainControllerSetup();
        }

        protected override void RegisterPlugins(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.gameController.RegisterPlugin(setupComponents.gamePluginMatchTiming);
            setupData.gameController.RegisterPlugin(setupComponents.trainingPluginScoreChecker);
        }

        protected override void SetGameLoopStates(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupComponents.gameLoop.SetOnStartState("train_start");
            setupComponents.gameLoop.SetOnUpdateState("train_running");
            setupComponents.gameLoop.SetOnStopState("multiplayerTraining_end");
        }
    }

    public class TrainControllerSetup : GameControllerSetup
    {
        private TrainControllerSetup()
        {

        }

        private static readonly int id = "TrainControllerSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static TrainControllerSetup Create()
        {
            return new TrainControllerSetup();
        }

        protected override void RegisterPlugins(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.gameController.RegisterPlugin(setupComponents.gamePluginMatchTiming);
            setupData.gameController.RegisterPlugin(setupComponents.trainingPluginScoreChecker);
        }

        protected override void SetGameLoopStates(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupComponents.gameLoop.SetOnStartState("train_start");
            setupComponents.gameLoop.SetOnUpdateState("train_running");
            setupComponents.gameLoop.SetOnStopState("train_end");
        }
    }

    /// <summary>
    /// Challenge training uses its own challengeTraining_* state names with the same plugin set as
    /// the other training kinds.
    /// </summary>
    public class ChallengeTrainingControllerSetup : GameControllerSetup
    {
        private ChallengeTrainingControllerSetup()
        {

        }

        private static readonly int id = "ChallengeTrainingControllerSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static ChallengeTrainingControllerSetup Create()
        {
            return new ChallengeTrainingControllerSetup();
        }

        protected override void RegisterPlugins(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.gameController.RegisterPlugin(setupComponents.gamePluginMatchTiming);
            setupData.gameController.RegisterPlugin(setupComponents.trainingPluginScoreChecker);
        }

        protected override void SetGameLoopStates(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupComponents.gameLoop.SetOnStartState("challengeTraining_start");
            setupComponents.gameLoop.SetOnUpdateState("challengeTraining_running");
            setupComponents.gameLoop.SetOnStopState("challengeTraining_end");
        }
    }

    public class MultiplayerMatchControllerSetup : GameControllerSetup
    {
        private MultiplayerMatchControllerSetup()
        {

        }

        private static readonly int id = "MultiplayerMatchControllerSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static MultiplayerMatchControllerSetup Create()
        {
            return new MultiplayerMatchControllerSetup();
        }

        protected override void RegisterPlugins(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.gameController.RegisterPlugin(setupComponents.gamePluginMatchTiming);
            // commEngine and coach are read at this point, so CommentaryEngineSetup has to run
            // before this step for the engine to be registered.
            setupData.gameController.RegisterPlugin(setupData.commEngine);
            setupData.gameController.RegisterPlugin(setupData.coach);
        }

        protected override void SetGameLoopStates(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupComponents.gameLoop.SetOnStartState("match_start");
            setupComponents.gameLoop.SetOnPauseState("match_pause");
            setupComponents.gameLoop.SetOnBreakState("match_break");
            setupComponents.gameLoop.SetOnStopState("multiplayerMatch_end");
            // Both match kinds run the update state named commentary.
            setupComponents.gameLoop.SetOnUpdateState("commentary");
        }
    }

    /// <summary>
    /// Single-player match controller, identical to MultiplayerMatchControllerSetup except for the
    /// stop state match_end.
    /// </summary>
    public class MatchControllerSetup : GameControllerSetup
    {
        private MatchControllerSetup()
        {

        }

        private static readonly int id = "MatchControllerSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static MatchControllerSetup Create()
        {
            return new MatchControllerSetup();
        }

        protected override void RegisterPlugins(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // The engine and coach come from the shared data rather than the scene, and are
            // registered after the timing plugin.
            setupData.gameController.RegisterPlugin(setupComponents.gamePluginMatchTiming);
            setupData.gameController.RegisterPlugin(setupData.commEngine);
            setupData.gameController.RegisterPlugin(setupData.coach);
        }

        protected override void SetGameLoopStates(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupComponents.gameLoop.SetOnStartState("match_start");
            setupComponents.gameLoop.SetOnPauseState("match_pause");
            setupComponents.gameLoop.SetOnBreakState("match_break");
            setupComponents.gameLoop.SetOnStopState("match_end");
            setupComponents.gameLoop.SetOnUpdateState("commentary");
        }
    }
}

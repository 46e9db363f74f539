/*
 * Setup steps that create command objects and hand them to the shared command repository, the
 * in-game menus, the coach and the running game mode's data. CommonCommandsSetup and
 * MatchCommandsSetup create the repository when none exists and register commands in it. The
 * training variants fetch the QuitMatch command that CommonCommandsSetup registered, and
 * CommentaryEngineSetup creates the commentary engine that other steps pass along. Each Deinit
 * that removes repository entries drops the repository once its count reaches zero, so the next
 * Init that needs one creates it anew.
 */
using UnityEngine;
using GameModes;
using GameLogic;

namespace SetupComponents
{
    public class MatchCommandsSetup : GameSetupComponent
    {
        private MatchCommandsSetup()
        {
        }

        private static readonly int id = "MatchCommandsSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static MatchCommandsSetup Create()
        {
            return new MatchCommandsSetup();
        }

        /// <summary>
        /// Every command is built before the repository check and captures the references present
        /// now, including commEngine, so CommentaryEngineSetup has to run first for the skip and
        /// timing commands to get an engine.
        /// </summary>
        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            SkipMatchCommand skipCommand = new SkipMatchCommand(
                setupComponents.gamePluginMatchTiming, 
                setupComponents.gameLoop, 
                setupData.commEngine,
                setupData.inGameEnergy,
                setupData.simulator,
                setupData.matchData.GetLocalHumanPlayer().Performance,
                setupComponents.actionController,
                setupData.coach);

            SetPacingCommand pacingCommand = new SetPacingCommand(setupData.simulator, setupData.inGameEnergy);

            // Both player commands target the local human player's ID, read once here.
            ActivatePlayerCommand activatePlayerCommand = new ActivatePlayerCommand(setupData.simulator, setupData.inGameEnergy, setupData.matchData.GetLocalHumanPlayer().ID);
            DeactivatePlayerCommand deactivatePlayerCommand = new DeactivatePlayerCommand(setupData.simulator, setupData.inGameEnergy, setupData.matchData.GetLocalHumanPlayer().ID);

            RewardShowPlayerCommand rewardShowPlayerCommand = new RewardShowPlayerCommand();

            PauseMatchWithputChangeStateCommand pauseMatchWithputChangeStateCommand = new PauseMatchWithputChangeStateCommand(setupComponents.gameLoop, setupComponents.actionController);
            ResumeMatchWithputChangeStateCommand resumeMatchWithputChangeStateCommand = new ResumeMatchWithputChangeStateCommand(setupComponents.gameLoop, setupComponents.actionController);


            PauseMatchCommand pauseMatchCommand = new PauseMatchCommand(setupComponents.gameLoop, setupComponents.actionController);
            ContinueMatchCommand continueMatchCommand = new ContinueMatchCommand(setupComponents.gameLoop, setupComponents.actionController);

            SetTimingCommand setTimingCommand = new SetTimingCommand(setupComponents.gamePluginMatchTiming, setupData.commEngine);


            // Created only when missing, so commands already registered by an earlier step, such
            // as CommonCommandsSetup, are kept.
            if (setupData.commadsRepository == null)
                setupData.commadsRepository = new GameCommandsRepository();

            // Only these five go into the repository; the pause, continue and timing commands
            // assigned below reach the game only through the menus.
            setupData.commadsRepository.AddCommand(CommandID.SkipMatch, skipCommand);
            setupData.commadsRepository.AddCommand(CommandID.SetPacing, pacingCommand);
            setupData.commadsRepository.AddCommand(CommandID.ActivatePlayer, activatePlayerCommand);
            setupData.commadsRepository.AddCommand(CommandID.DeactivatePlayer, deactivatePlayerCommand);
            setupData.commadsRepository.AddCommand(CommandID.RewardShowPlayer, rewardShowPlayerCommand);

            // Each menu is dereferenced without a null check, so all five menus must be loaded
            // before this runs.
            UIController.Menu.GetMenuContent<UIMenu.InGamePacingMenuContent>("InGamePacingMenuContent".GetHashCode()).PacingCommand = pacingCommand;
            // The pause menu's exit button runs the skip command rather than a quit command.
            UIController.Menu.GetMenuContent<UIMenu.InGamePauseMenuContent>("InGamePauseMenuContent".GetHashCode()).ExitCommand = skipCommand;
            UIController.Menu.GetMenuContent<UIMenu.CommentaryScoreContent>("CommentaryScoreMenuContent".GetHashCode()).PauseCommand = pauseMatchCommand;
            UIController.Menu.GetMenuContent<UIMenu.TimingContent>("TimingMenuContent".GetHashCode()).SpeedCommand = setTimingCommand;
            // One continue command instance serves both the break menu and the pause menu.
            UIController.Menu.GetMenuContent<UIMenu.BreakMenuContent>("BreakContent".GetHashCode()).ContinueCommand = continueMatchCommand;
            UIController.Menu.GetMenuContent<UIMenu.InGamePauseMenuContent>("InGamePauseMenuContent".GetHashCode()).ContinueCommand = continueMatchCommand;

            // The coach keeps the same activate and deactivate instances that the repository
            // holds, so substitutions and repository lookups run identical commands.
            setupData.coach.SetMainPlayerPlay(activatePlayerCommand);
            setupData.coach.SetMainPlayerGoToBench(deactivatePlayerCommand);
        }

        /// <summary>
        /// Clears the supervisor's skip command and the coach hooks before removing the five
        /// repository entries.
        /// </summary>
        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupComponents.gameSupervisor.SkipCommand = null;
            setupData.coach.SetMainPlayerPlay(null);
            setupData.coach.SetMainPlayerGoToBench(null);
            setupData.commadsRepository.RemoveCommand(CommandID.SkipMatch);
            setupData.commadsRepository.RemoveCommand(CommandID.SetPacing);
            setupData.commadsRepository.RemoveCommand(CommandID.ActivatePlayer);
            setupData.commadsRepository.RemoveCommand(CommandID.DeactivatePlayer);
            setupData.commadsRepository.RemoveCommand(CommandID.RewardShowPlayer);
            // With only these five entries present, removing them brings CommandsCount to 0 and
            // the field is nulled. If CommonCommandsSetup's five are still registered, the count
            // is 5 and the repository is kept for that step's Deinit.
            if (setupData.commadsRepository.CommandsCount == 0)
                setupData.commadsRepository = null;
        }
    }


    public class MultiplayerTrainCommandsSetup : GameSetupComponent
    {
        private MultiplayerTrainCommandsSetup()
        {
        }

        private static readonly int id = "MultiplayerTrainCommandsSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static MultiplayerTrainCommandsSetup Create()
        {
            return new MultiplayerTrainCommandsSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // The explicit cast throws InvalidCastException if QuitMatch holds another command
            // type. The entry comes from CommonCommandsSetup, which must run earlier.
            QuitMatchCommand quitMatchCommand = (QuitMatchCommand)setupData.commadsRepository.GetCommand(CommandID.QuitMatch);
            TrainInitCommand trainInitCommand = new TrainInitCommand(setupData.simulator, setupComponents.gameLoop, setupComponents.gamePluginMatchTiming, setupData.inGameEnergy);
            TrainSkipCommand skipCommand = new TrainSkipCommand();

            // Stores the retry and quit commands in the data object of whichever mode is currently
            // running, read as MultiplayerTrainBasedGameModeData.
            MultiplayerTrainBasedGameModeData trainBassedModeData = ZenmeLorGameModeLauncher.Instance.GetData<MultiplayerTrainBasedGameModeData>(ZenmeLorGameModeLauncher.Instance.RunningGameMode);
            
            trainBassedModeData.retryCommand = trainInitCommand;
            trainBassedModeData.quitCommand = quitMatchCommand;

            // The training info menu is dereferenced without a check; its skip button gets a new
            // TrainSkipCommand.
            UIController.Menu.GetMenuContent<UIMenu.TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).SkipCommand = skipCommand;
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // Clears only the retry command, and only while the running mode is MultiplayerTrain;
            // the quit command stored in Init is left in place.
            if (GameModes.ZenmeLorGameModeLauncher.Instance.RunningGameMode == GameModes.GameMode.MultiplayerTrain)
            {
                MultiplayerTrainGameModeData trainBassedModeData = GameModes.ZenmeLorGameModeLauncher.Instance.GetData<GameModes.MultiplayerTrainGameModeData>(GameModes.GameMode.MultiplayerTrain);
                trainBassedModeData.retryCommand = null;
            }
        }
    }

    public class TrainCommandsSetup : GameSetupComponent
    {
        private TrainCommandsSetup()
        {
        }

        private static readonly int id = "TrainCommandsSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static TrainCommandsSetup Create()
        {
            return new TrainCommandsSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // The explicit cast throws if QuitMatch holds another command type;
            // CommonCommandsSetup must have registered it earlier.
            QuitMatchCommand quitMatchCommand = (QuitMatchCommand)setupData.commadsRepository.GetCommand(CommandID.QuitMatch);
            // One TrainInitCommand instance backs the retry button and both new-training buttons,
            // so all three restart training the same way.
            TrainInitCommand trainInitCommand = new TrainInitCommand(setupData.simulator, setupComponents.gameLoop, setupComponents.gamePluginMatchTiming, setupData.inGameEnergy);
            TrainSkipCommand skipCommand = new TrainSkipCommand();

            // The recap page exit and the training page exit both run the quit command taken from
            // the repository.
            UIController.Menu.GetMenuContent<UIMenu.PageEndTrainRecapContent>("PageEndTrainRecapContent".GetHashCode()).ExitCommand = quitMatchCommand;
            UIController.Menu.GetMenuContent<UIMenu.PageTrainingMenuContent>("PageTrainingContent".GetHashCode()).ExitFromGameCommand = quitMatchCommand;
            UIController.Menu.GetMenuContent<UIMenu.PageEndTrainRecapContent>("PageEndTrainRecapContent".GetHashCode()).RetryCommand = trainInitCommand;
            UIController.Menu.GetMenuContent<UIMenu.PageEndTrainRecapContent>("PageEndTrainRecapContent".GetHashCode()).NewTrainingFromGameCommand = trainInitCommand;

            UIController.Menu.GetMenuContent<UIMenu.PageTrainingMenuContent>("PageTrainingContent".GetHashCode()).NewTrainingCommand = trainInitCommand;
            UIController.Menu.GetMenuContent<UIMenu.TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).SkipCommand = skipCommand;
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.commadsRepository.RemoveCommand(CommandID.RestartTrain);
            // Drops the repository once it is empty, so a later CommonCommandsSetup or
            // MatchCommandsSetup Init creates a new one.
            if (setupData.commadsRepository.CommandsCount == 0)
                setupData.commadsRepository = null;
        }
    }


    public class ChallengeTrainingCommandsSetup : GameSetupComponent
    {
        private ChallengeTrainingCommandsSetup()
        {
        }

        private static readonly int id = "ChallengeTrainingCommandsSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static ChallengeTrainingCommandsSetup Create()
        {
            return new ChallengeTrainingCommandsSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // The explicit cast throws if QuitMatch holds another command type;
            // CommonCommandsSetup must have registered it earlier.
            QuitMatchCommand quitMatchCommand = (QuitMatchCommand)setupData.commadsRepository.GetCommand(CommandID.QuitMatch);
            // One ChallengeTrainingInitCommand serves the training page's new-training button and
            // the daily event page's new-challenge and retry buttons.
            ChallengeTrainingInitCommand trainInitCommand = new ChallengeTrainingInitCommand(setupData.simulator, setupComponents.gameLoop, setupComponents.gamePluginMatchTiming, setupData.inGameEnergy);
            TrainSkipCommand skipCommand = new TrainSkipCommand();

            // Quit is wired to both the daily event page exit and the training page exit.
            UIController.Menu.GetMenuContent<UIMenu.PageDailyEventGameContent>("PageDailyEventGameContent".GetHashCode()).ExitCommand = quitMatchCommand;
            UIController.Menu.GetMenuContent<UIMenu.PageTrainingMenuContent>("PageTrainingContent".GetHashCode()).ExitFromGameCommand = quitMatchCommand;
            UIController.Menu.GetMenuContent<UIMenu.PageTrainingMenuContent>("PageTrainingContent".GetHashCode()).NewTrainingCommand = trainInitCommand;
            UIController.Menu.GetMenuContent<UIMenu.PageDailyEventGameContent>("PageDailyEventGameContent".GetHashCode()).NewChallengeTrainingFromGameCommand = trainInitCommand;
            UIController.Menu.GetMenuContent<UIMenu.PageDailyEventGameContent>("PageDailyEventGameContent".GetHashCode()).RetryCommand = trainInitCommand;

            UIController.Menu.GetMenuContent<UIMenu.TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).SkipCommand = skipCommand;
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.commadsRepository.RemoveCommand(CommandID.RestartTrain);
            if (setupData.commadsRepository.CommandsCount == 0)
                setupData.commadsRepository = null;
        }
    }

    /// <summary>
    /// Commands shared by every mode (pause, continue, stop, quit and timing), all registered in
    /// the repository, where later steps look them up.
    /// </summary>
    public class CommonCommandsSetup : GameSetupComponent
    {
        private CommonCommandsSetup()
        {
        }

        private static readonly int id = "CommonCommandsSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static CommonCommandsSetup Create()
        {
            return new CommonCommandsSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            PauseMatchCommand pauseMatchCommand = new PauseMatchCommand(setupComponents.gameLoop, setupComponents.actionController);
            ContinueMatchCommand continueMatchCommand = new ContinueMatchCommand(setupComponents.gameLoop, setupComponents.actionController);

            StopMatchCommand stopMatchCommand = new StopMatchCommand(setupComponents.gameLoop);
            QuitMatchCommand quitMatchCommand = new QuitMatchCommand(setupComponents.gameLoop);

            SetTimingCommand setTimingCommand = new SetTimingCommand(setupComponents.gamePluginMatchTiming, setupData.commEngine);

            // Creating the repository only when it is missing lets this step and
            // MatchCommandsSetup run in either order and share one repository.
            if (setupData.commadsRepository == null)
                setupData.commadsRepository = new GameCommandsRepository();

            setupData.commadsRepository.AddCommand(CommandID.PauseMatch, pauseMatchCommand);
            setupData.commadsRepository.AddCommand(CommandID.ContinueMatch, continueMatchCommand);

            setupData.commadsRepository.AddCommand(CommandID.StopMatch, stopMatchCommand);
            // QuitMatch must be in place before the Train, ChallengeTraining and MultiplayerTrain
            // command steps, which read it and cast it.
            setupData.commadsRepository.AddCommand(CommandID.QuitMatch, quitMatchCommand);

            setupData.commadsRepository.AddCommand(CommandID.SetTiming, setTimingCommand);
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.commadsRepository.RemoveCommand(CommandID.PauseMatch);
            setupData.commadsRepository.RemoveCommand(CommandID.ContinueMatch);

            setupData.commadsRepository.RemoveCommand(CommandID.StopMatch);
            setupData.commadsRepository.RemoveCommand(CommandID.QuitMatch);

            setupData.commadsRepository.RemoveCommand(CommandID.RestartMatch);
            setupData.commadsRepository.RemoveCommand(CommandID.SetTiming);

            if (setupData.commadsRepository.CommandsCount == 0)
                setupData.commadsRepository = null;
        }
    }

    /// <summary>
    /// Creates a new commentary engine on each Init, replacing any engine already in the shared
    /// data.
    /// </summary>
    public class CommentaryEngineSetup : GameSetupComponent
    {
        private CommentaryEngineSetup()
        {
        }

        private static readonly int id = "CommentaryEngineSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static CommentaryEngineSetup Create()
        {
            return new CommentaryEngineSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.commEngine = new Commentary.CommentaryEngine();
            setupData.commEngine.Init();
            setupComponents.commGUI.Init(setupData.commEngine);

            // The coach is subscribed to the engine, and the engine listens for changes in which
            // players are active, so playersInMatch and coach must be set beforehand.
            setupData.commEngine.SubscribeSubstitutioner(setupData.coach);

            setupData.playersInMatch.OnPlayerActiveChanged += setupData.commEngine.OnPlayerChanged;
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // Unhooking has to happen before commEngine is nulled. Building the handler from a
            // null engine would throw, and a handler from a different engine instance would not
            // match the one added.
            setupData.playersInMatch.OnPlayerActiveChanged -= setupData.commEngine.OnPlayerChanged;
            setupData.commEngine = null;
        }
    }
}

/*
 * Setup step for tutorials. It builds skip-match, pacing, activate-player and deactivate-player
 * commands and registers them in the shared command repository, creating the repository if needed.
 * Deinit clears the supervisor's skip command and removes the four commands. It drops the
 * repository only when nothing else is left, so commands added by other steps keep it alive.
 */
namespace SetupComponents
{
	public class TutorialCommandsSetup : GameSetupComponent
	{
		private TutorialCommandsSetup()
		{
		}
		
		private static readonly int id = "TutorialCommandsSetup".GetHashCode();

		public static int ID
		{
			get
			{
				return id;
			}
		}

		public static TutorialCommandsSetup Create()
		{
			return new TutorialCommandsSetup();
		}
		
		public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
		{
			// SKIP MATCH COMMAND
			SkipMatchCommand skipMatchCommand = new SkipMatchCommand(
				setupComponents.gamePluginMatchTiming,
				setupComponents.gameLoop,
				setupData.commEngine,
				setupData.inGameEnergy,
				setupData.simulator,
				setupData.matchData.GetLocalHumanPlayer().Performance,
				setupComponents.actionController,
				setupData.coach
			);

			// PACING COMMAND
			SetPacingCommand pacingCommand = new SetPacingCommand(
				setupData.simulator,
				setupData.inGameEnergy
			);

			// ACTIVATE COMMAND
			ActivatePlayerCommand activatePlayerCommand = new ActivatePlayerCommand(
				setupData.simulator,
				setupData.inGameEnergy,
				setupData.matchData.GetLocalHumanPlayer().ID
				);

			// DEACTIVATE COMMAND
			DeactivatePlayerCommand deactivatePlayerCommand = new DeactivatePlayerCommand(
				setupData.simulator,
				setupData.inGameEnergy,
				setupData.matchData.GetLocalHumanPlayer().ID
				);

			//ASSIGN COMMAND
			if (setupData.commadsRepository == null)
				setupData.commadsRepository = new GameCommandsRepository();

			// All four commands hold references taken from this setup, including the local human
			// player's ID read here.
			setupData.commadsRepository.AddCommand(CommandID.SkipMatch, skipMatchCommand);
			setupData.commadsRepository.AddCommand(CommandID.SetPacing, pacingCommand);
			setupData.commadsRepository.AddCommand(CommandID.ActivatePlayer, activatePlayerCommand);
			setupData.commadsRepository.AddCommand(CommandID.DeactivatePlayer, deactivatePlayerCommand);
		}

		public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
		{
			setupComponents.gameSupervisor.SkipCommand = null;
			
			setupData.commadsRepository.RemoveCommand(CommandID.SkipMatch);
			setupData.commadsRepository.RemoveCommand(CommandID.SetPacing);
			setupData.commadsRepository.RemoveCommand(CommandID.ActivatePlayer);
			setupData.commadsRepository.RemoveCommand(CommandID.DeactivatePlayer);
			
			if (setupData.commadsRepository.CommandsCount == 0)
				setupData.commadsRepository = null;
		}
	}
}

/*
 * Setup step that initializes the playing field's AI with the local human's team and the team
 * without the local human. Its ID is a string hash computed once per type, and Deinit does
 * nothing.
 */
namespace SetupComponents
{
	public class AISetup : GameSetupComponent
	{
		private AISetup()
		{
		}
		
		private static readonly int id = "AISetup".GetHashCode();

		public static int ID
		{
			get
			{
				return id;
			}
		}

		public static AISetup Create()
		{
			return new AISetup();
		}
		
		public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
		{
			// INITIALIZING THE AI
			MatchDataConverter.FootballTeamData localTeam = setupData.matchData.GetLocalHumanTeam();
			MatchDataConverter.FootballTeamData remoteTeam = setupData.matchData.GetTeamWithoutLocalHuman();

			setupComponents.soccerPlayingField.Init(localTeam, remoteTeam);
		}

		public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
		{
		}
	}
}

/*
 * Unlocks an achievement when the main player wins a cup final. Link fills the shared static
 * descriptor and controller and subscribes to competition wins, subscribing again after each main
 * player change. The handler runs an AchievementManager Start, Unlock, Stop sequence.
 */
using FootballManagement;
using StaticConf;

namespace Achievements {
	public class WinTournamentCup : AchievementController {
		static IAchievementDescriptor achievement;
		static IAchievementController controller;
		
		public WinTournamentCup(){}
		
		public override void Bind()
		{
		}
		
		public override void Unbind()
		{
		}
		
		public static void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_WIN_TOURNAMENT_CUP"); 
			controller = AchievementConnector.Instance.NewController<WinTournamentCup>();
			
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
		}
		
		static void MainPlayerChanged()
		{
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
		}
		
		/// <summary>
		/// competitionInstanceId is the competition instance id used for the lookup.
		/// </summary>
		static void WonCompetition(TeamId teamId, int competitionInstanceId)
		{
			var competitionInstance = ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
			var competition = competitionInstance.Competition;
			// Both conditions must hold: a clubs or nations cup, and an instance whose sub-type is
			// Final; a cup competition with any other sub-type does not unlock.
			if (competition.MacroType == CompetitionMacroType.ClubsCup
				|| competition.MacroType == CompetitionMacroType.NationsCup)
			{
				if(competition.SubType == CompetitionSubType.Final)
				{
					AchievementManager achMgr = new AchievementManager(achievement, controller);
					achMgr.Start();
					controller.Unlock();
					achMgr.Stop();
				}
			}
		}
	}
}

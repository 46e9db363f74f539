/*
 * Unlocks a one-shot achievement when the main player's team wins a fully simulated cup match.
 * Link must run first: it fills the static descriptor and controller shared by every handler and
 * subscribes to match events. Each qualifying win builds a short-lived AchievementManager, whose
 * Start connects the controller's Unlock to the descriptor and whose Stop clears it again.
 */
using FootballManagement;
using StaticConf;

namespace Achievements {
	public class WinMatchCup : AchievementController {
		static IAchievementDescriptor achievement;
		static IAchievementController controller;
		
		public WinMatchCup(){}
		
		public override void Bind()
		{
		}
		
		public override void Unbind()
		{
		}
		
		public static void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_WIN_MATCH_CUP"); 
			controller = AchievementConnector.Instance.NewController<WinMatchCup>();
			
			ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
		}
		
		static void MainPlayerChanged()
		{
			ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
		}
		
		static void CompletedMatch(MatchSimulationType simulationType, Match match)
		{
			if (simulationType == MatchSimulationType.Complete) 
			{
				var consequences = ManagementDataManager.GetInstance ().MainPlayer.LastEndedMatchConsequences;
				// The competition is looked up before the result is checked, so this runs for
				// every complete match, won or not.
				var competition = ManagementDataManager.GetInstance ().GetCompetitionInstanceById (consequences.competitionInstanceId).Competition;
				if (consequences.result == TeamMatchResult.Won)
				{
					if (competition.MacroType == CompetitionMacroType.ClubsCup ||
					    competition.MacroType == CompetitionMacroType.NationsCup )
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
}

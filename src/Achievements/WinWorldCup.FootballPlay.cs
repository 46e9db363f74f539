/*
 * Unlocks an achievement when the main player wins the competition identified by the
 * TORMETROWorldCup constant. Link must run before any win so the static descriptor and controller
 * are set; it subscribes to competition wins and subscribes again when the main player changes.
 */
using System;
using FootballManagement;
using StaticConf;

namespace Achievements {
	public class WinWorldCup : AchievementController {
		static IAchievementDescriptor achievement;
		static IAchievementController controller;
		
		public WinWorldCup(){}
		
		public override void Bind()
		{
		}
		
		public override void Unbind()
		{
		}
		
		public static void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_WIN_WORLD_CUP"); 
			controller = AchievementConnector.Instance.NewController<WinWorldCup>();
			
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
		}
		
		static void MainPlayerChanged()
		{
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
		}
		
		static void WonCompetition(TeamId teamId, int competitionInstanceId)
		{
			var competitionInstance = ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
			var competition = competitionInstance.Competition;
			if (competition.HashCode == StaticConf.Management.CompetitionsIds.TORMETROWorldCup)
			{
				// A throwaway AchievementManager connects the controller's Unlock to the
				// descriptor only for this call; Stop clears the callbacks again.
				AchievementManager achMgr = new AchievementManager(achievement, controller);
				achMgr.Start();
				controller.Unlock();
				achMgr.Stop();
			}
		}
	}
}

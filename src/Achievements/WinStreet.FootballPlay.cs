/*
 * Unlocks an achievement for winning the top-level street league. Link stores the shared static
 * descriptor and controller, subscribes to competition wins on the current main player and to main
 * player changes, and also checks recorded statistics. Both paths end in CheckCompetition, which
 * wraps Unlock in an AchievementManager Start/Stop pair.
 */
using System;
using System.Collections.Generic;
using FootballManagement;
using StaticConf;

namespace Achievements {
	public class WinStreet : AchievementController {
		static IAchievementDescriptor achievement;
		static IAchievementController controller;
		
		public WinStreet(){}
		
		public override void Bind()
		{
		}
		
		public override void Unbind()
		{
		}
		
		public static void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_WIN_STREET"); 
			controller = AchievementConnector.Instance.NewController<WinStreet>();
			
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;

            // A recorded first place in the street league unlocks the achievement straight away at
            // link time; without one, it waits for WonCompetition.
            List<PlayerCompetitionStatistics> playerCompetitionStatistic = ManagementDataManager.GetInstance().MainPlayer.Data.GetCompetitionsStatisticsByCompetition(StaticConf.Management.LeagueIds.Street);
            if (playerCompetitionStatistic.Exists(s => s.ranking == 1))
            {
                CheckCompetition();
            }
        }
		
		/// <summary>
		/// Subscribes the win handler on the newly assigned main player, since the subscription in
		/// Link was made on the event of the player current at that time.
		/// </summary>
		static void MainPlayerChanged()
		{
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
		}

        private static void CheckCompetition()
        {
            AchievementManager achMgr = new AchievementManager(achievement, controller);
            achMgr.Start();
            controller.Unlock();
            achMgr.Stop();
        }
        
        static void WonCompetition(TeamId teamId, int competitionInstanceId)
		{
			var competitionInstance = ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
			var competition = competitionInstance.Competition;
			// Only a StreetLeague competition at level 1 qualifies; street league wins at other
			// levels are ignored.
			if (competition.Type == CompetitionType.StreetLeague && competition.Level == 1)
			{
                CheckCompetition();
            }
		}
	}
}

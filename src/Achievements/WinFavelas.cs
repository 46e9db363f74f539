/*
 * Unlocks an achievement for winning the street league of level 2, either from a first place
 * already recorded when Link runs or from a later win event. Link stores the descriptor and
 * controller, subscribes WonCompetition and MainPlayerChanged, then scans the main player's
 * statistics for LeagueIds.Favelas. Both paths end in CheckCompetition, which does the unlock
 * itself.
 */
using System;
using System.Collections.Generic;
using FootballManagement;
using static StaticConf.Management;

namespace Achievements
{
	public class WinFavelas : AchievementController
	{
		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#region implementation of AchievementController

		public WinFavelas ()
		{
			
		}

		public override void Bind ()
		{
			
		}

		public override void Unbind ()
		{
			
		}

		#endregion

		#region linking

		public static void Link ()
		{
			achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQVA");
			controller = AchievementConnector.Instance.NewController<WinFavelas> ();
			
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
			// At link time a recorded first place in this league unlocks straight away.
			List <FootballManagement.PlayerCompetitionStatistics> stats = ManagementDataManager.GetInstance ().MainPlayer.Data.GetCompetitionsStatisticsByCompetition (LeagueIds.Favelas);
			// No entry in this league, or only places below the first, unlocks nothing.
			if (stats.Exists (s => s.ranking == 1))
			{
				// Called at most once here, however many first-place entries the list holds, since
				// Exists stops at the first match.
				CheckCompetition ();
			}
		}
		
		static void MainPlayerChanged ()
		{
			// Subscribes the new main player to win events; the link-time statistics scan is not
			// repeated for them.
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
		}

		/// <summary>
		/// Applies no condition of its own; its callers decide whether the achievement is earned.
		/// </summary>
		static void CheckCompetition ()
		{
			AchievementManager manager = new AchievementManager(achievement, controller);
			manager.Start();
			controller.Unlock();
			manager.Stop();
		}

		/// <summary>
		/// The event path identifies the league by type and level, while Link identifies it by
		/// LeagueIds.Favelas.
		/// </summary>
		static void WonCompetition (FootballManagement.TeamId teamId, int competitionInstanceId)
		{
			FootballManagement.CompetitionInstanceData competitionInstance = FootballManagement.ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
			FootballManagement.CompetitionData competition = competitionInstance.Competition;
			// Level must equal 2 exactly: a street league of level 1 or 3 does not unlock.
			if (competition.Type == FootballManagement.CompetitionType.StreetLeague && competition.Level == 2)
			{
				CheckCompetition();
			}
		}

		#endregion
	}
}

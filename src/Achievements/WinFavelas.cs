using System;
using System.Collections.Generic;
using FootballManagement;
using static StaticConf.Management;

namespace Achievements
{
	/// <summary>
	/// Unlocks when the main player wins the level 2 street league.
	/// </summary>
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
			// At link time any recorded statistics for this league unlock straight away, without
			// checking for a win.
			List <FootballManagement.PlayerCompetitionStatistics> stats = ManagementDataManager.GetInstance ().MainPlayer.Data.GetCompetitionsStatisticsByCompetition (LeagueIds.Favelas);
			// An empty list means no entry in this league yet, so nothing is unlocked.
			if (stats.Count > 0)
			{
				CheckCompetition ();
			}
		}
		
		static void MainPlayerChanged ()
		{
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
		}

		/// <summary>
		/// Performs the unlock with no further check, despite its name.
		/// </summary>
		static void CheckCompetition ()
		{
			AchievementManager manager = new AchievementManager(achievement, controller);
			manager.Start();
			controller.Unlock();
			manager.Stop();
		}

		static void WonCompetition (FootballManagement.TeamId teamId, int competitionInstanceId)
		{
			FootballManagement.CompetitionInstanceData competitionInstance = FootballManagement.ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
			FootballManagement.CompetitionData competition = competitionInstance.Competition;
			// Both the StreetLeague type and level 2 are required for the unlock.
			if (competition.Type == FootballManagement.CompetitionType.StreetLeague && competition.Level == 2)
			{
				CheckCompetition();
			}
		}

		#endregion
	}
}

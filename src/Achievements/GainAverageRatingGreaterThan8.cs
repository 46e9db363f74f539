/*
 * Unlocks an achievement when, after a fully simulated match of the main player, the season
 * statistics show an average vote of at least 8. Link stores the descriptor and controller and
 * hooks completed-match events. The handler ignores the match argument and reads the accumulated
 * season figures instead.
 */
using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Gain an average season rating of at least 8.00 in a completely simulated match.
	/// </summary>
	public class GainAverageRatingGreaterThan8 : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public GainAverageRatingGreaterThan8 ()
		{
		}

		#endregion

		#region METHODS

		public override void Bind ()
		{
		}

		public override void Unbind ()
		{
		}

		public static void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_GAIN_AVERAGE_RATING_8");
			controller = AchievementConnector.Instance.NewController<GainAverageRatingGreaterThan8>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += CompletedMatch;
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
		}

		private static void MainPlayerChanged ()
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += CompletedMatch;
		}

		private static void CompletedMatch(FootballManagement.MatchSimulationType simulationType, FootballManagement.Match match)
		{
			// Matches finished under any other simulation type are skipped, so the season average
			// is only tested right after a Complete one.
			if(simulationType == FootballManagement.MatchSimulationType.Complete)
			{
				FootballManagement.PlayerCategoryStatistics stats = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.GetStatistics(FootballManagement.GameModeCategory.Season);
				// For example, an average of 8.0 unlocks and 7.99 does not.
				if(stats.AverageVote >= 8)
				{
					AchievementManager manager = new AchievementManager(achievement, controller);
					manager.Start();
					controller.Unlock();
					manager.Stop();
				}
			}
		}

		#endregion
	}
}

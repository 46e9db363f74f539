/*
 * Unlocks the 200-passes achievement after a match with Complete simulation type, once the main
 * player's season passes total reaches 200. Link fills the static descriptor and controller. It
 * subscribes the match handler to the current main player and, through MainPlayerChanged, to each
 * new one.
 */
using UnityEngine;
using FootballManagement;

namespace Achievements {
	public class Perform200PassInClubInSeason : AchievementController {

		public Perform200PassInClubInSeason() : base() { }

		public override void Bind() {
		}

		public override void Unbind() {
		}


		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		/// <summary>
		/// Must run before any match completes, because CompletedMatch uses the static fields
		/// assigned here.
		/// </summary>
		public static void Link () {
			achievement = AchievementConnector.Instance.GetAchievement ("ACHIEVEMENT_ID_200_PASSES_IN_SEASON");
			controller = AchievementConnector.Instance.NewController<Perform200PassInClubInSeason> (0);

			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += CompletedMatch;
			ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
		}

		static void MainPlayerChanged() 
		{
			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += CompletedMatch;
		}

		static void CompletedMatch(MatchSimulationType simulationType, Match match)
		{
			if (simulationType == MatchSimulationType.Complete)
			{
				var endTeamStats = ManagementDataManager.GetInstance ().MainPlayer.Data.GetStatistics (GameModeCategory.Season);

				// Greater than 199 means 200 or more: 199 passes leaves it locked, and 200
				// unlocks.
				if (endTeamStats.passes > 199) {
					var mgr = new AchievementManager (achievement, controller);
					mgr.Start ();
					controller.Unlock ();
					mgr.Stop ();
				}
			}
		}
	}
}

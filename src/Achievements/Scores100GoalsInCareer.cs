/*
 * Unlocks the 100-career-goals achievement after a match with Complete simulation type, once the
 * main player's Career statistics show 100 goals or more. Link sets the static descriptor and
 * controller. It subscribes the handler to the current main player and, through MainPlayerChanged,
 * to each new one.
 */
using UnityEngine;
using FootballManagement;

namespace Achievements {
	public class Scores100GoalsInCareer : AchievementController {

		public Scores100GoalsInCareer() : base() { }

		public override void Bind() {
		}

		public override void Unbind() {
		}

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		public static void Link () {
			achievement = AchievementConnector.Instance.GetAchievement ("ACHIEVEMENT_ID_100_GOALS_IN_CAREER");
			controller = AchievementConnector.Instance.NewController<Scores100GoalsInCareer> (0);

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
				var endTeamStats = ManagementDataManager.GetInstance ().MainPlayer.Data.GetStatistics (GameModeCategory.Career);

				// Greater than 99 means 100 or more: 99 career goals leaves it locked, and 100
				// unlocks.
				if (endTeamStats.goals > 99) {
					var mgr = new AchievementManager (achievement, controller);
					mgr.Start ();
					controller.Unlock ();
					mgr.Stop ();
				}
			}
		}
	}
}

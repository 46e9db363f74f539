/*
 * Unlocks the international-goal achievement after a match with Complete simulation type in a
 * Global or Continental competition where the main player scored. Link stores the static
 * descriptor and controller. It hooks the handler to the current main player and, on each
 * main-player change, to the new one.
 */
using UnityEngine;
using FootballManagement;

namespace Achievements {
	public class ScoreInternationalGoal : AchievementController {

		public ScoreInternationalGoal() : base() { }

		public override void Bind() {
		}

		public override void Unbind() {
		}

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		public static void Link () {
			achievement = AchievementConnector.Instance.GetAchievement ("ACHIEVEMENT_ID_SCORE_INTERNATIONAL_GOAL");
			controller = AchievementConnector.Instance.NewController<ScoreInternationalGoal> (0);

			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
			ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
		}

		static void MainPlayerChanged() 
		{
			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
		}

		static void HandleOnCompletedMatch(FootballManagement.MatchSimulationType simulationType, Match match)
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			if (simulationType == MatchSimulationType.Complete)
			{
				// The competition comes from the instance id in the main player's
				// LastEndedMatchConsequences.
				CompetitionData competition = manager.GetCompetitionInstanceById(manager.MainPlayer.LastEndedMatchConsequences.competitionInstanceId).Competition;
				// Global falls through to the Continental case. Any other locality matches no case
				// and leaves the switch without unlocking.
				switch(competition.Locality)
				{
					case CompetitionLocality.Global:
					case CompetitionLocality.Continental:
					{
						if(manager.MainPlayer.LastEndedMatchConsequences.performance.numGoals > 0) {
							var mgr = new AchievementManager (achievement, controller);
							mgr.Start ();
							controller.Unlock ();
							mgr.Stop ();
						}
					}
					break;
				}
			}
		}
	}
}

/*
 * Unlocks the continental-triple achievement after a match with Complete simulation type in a
 * Continental competition where the main player scored three or more goals. Link stores the static
 * descriptor and controller. It subscribes the handler to the current main player and, through
 * MainPlayerChanged, to each new one.
 */
using UnityEngine;
using FootballManagement;

namespace Achievements {
	public class ScoreContinentalTriple : AchievementController {

		public ScoreContinentalTriple() : base() { }

		public override void Bind() {
		}

		public override void Unbind() {
		}

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		public static void Link () {
			achievement = AchievementConnector.Instance.GetAchievement ("ACHIEVEMENT_ID_SCORE_CONTINENTAL_TRIPLE");
			controller = AchievementConnector.Instance.NewController<ScoreContinentalTriple> (0);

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
				// The goal count and the competition instance id both come from the main player's
				// LastEndedMatchConsequences. The id is then resolved to its competition so the
				// locality can be read.
				EndMatchPlayerConsequences data = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
				int competitionInstanceId = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.competitionInstanceId;
				CompetitionInstanceData competitionInstance = ManagementDataManager.GetInstance().GetCompetitionInstanceById(competitionInstanceId);
				CompetitionData competition = competitionInstance.Competition;

				// Example: 2 goals in a Continental match leaves it locked and 3 or more unlocks.
				// A hat-trick in any other locality does not count.
				if (competition.Locality == CompetitionLocality.Continental && data.performance.numGoals >= 3)	
				{
					var mgr = new AchievementManager (achievement, controller);
					mgr.Start ();
					controller.Unlock ();
					mgr.Stop ();
				}			
			}
		}
	}
}

/*
 * Unlocks the international-triple achievement after a match with Complete simulation type outside
 * National and Local competitions, when the main player scored three or more goals. Link stores
 * the static descriptor and controller. It hooks the handler to the current main player and, on
 * each main-player change, to the new one.
 */
using UnityEngine;
using FootballManagement;

namespace Achievements {
	public class ScoreInternationalTriple : AchievementController {

		public ScoreInternationalTriple() : base() { }

		public override void Bind() {
		}

		public override void Unbind() {
		}

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		public static void Link () {
			achievement = AchievementConnector.Instance.GetAchievement ("ACHIEVEMENT_ID_SCORE_INTERNATIONAL_TRIPLE");
			controller = AchievementConnector.Instance.NewController<ScoreInternationalTriple> (0);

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
				CompetitionData competition = manager.GetCompetitionInstanceById(manager.MainPlayer.LastEndedMatchConsequences.competitionInstanceId).Competition;
				// Only National and Local are excluded. Every other locality, Global and
				// Continental included, reaches the default case.
				switch(competition.Locality)
				{
					case CompetitionLocality.National:
					case CompetitionLocality.Local:
						break;
					default:
					{
						// Example: 3 goals in a Global match unlocks, while 2 goals does not.
						if(manager.MainPlayer.LastEndedMatchConsequences.performance.numGoals >= 3) {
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

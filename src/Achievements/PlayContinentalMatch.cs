/*
 * Unlocks the continental-match achievement after a match with Complete simulation type that
 * belonged to a competition whose locality is Continental. Link sets the static descriptor and
 * controller. It hooks the handler to the current main player and, on each main-player change, to
 * the new one.
 */
using UnityEngine;
using FootballManagement;

namespace Achievements {
	public class PlayContinentalMatch : AchievementController {

		public PlayContinentalMatch() : base() { }

		public override void Bind() {
		}

		public override void Unbind() {
		}

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		/// <summary>
		/// Must run before any match completes, because the handler uses the static fields assigned
		/// here.
		/// </summary>
		public static void Link () {
			achievement = AchievementConnector.Instance.GetAchievement ("ACHIEVEMENT_ID_PLAY_CONTINENTAL_MATCH");
			controller = AchievementConnector.Instance.NewController<PlayContinentalMatch> (0);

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
				// The competition is found through the instance id in the main player's
				// LastEndedMatchConsequences, not through the match argument.
				CompetitionData competition = manager.GetCompetitionInstanceById(manager.MainPlayer.LastEndedMatchConsequences.competitionInstanceId).Competition;
				if (competition.Locality == CompetitionLocality.Continental)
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

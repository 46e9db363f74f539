/*
 * Unlocks the national-team achievement after a match with Complete simulation type, played for a
 * team whose macro type is National. Link sets the static descriptor and controller. It hooks the
 * handler to the current main player and, on each main-player change, to the new one.
 */
using UnityEngine;
using FootballManagement;

namespace Achievements {
	public class PlayInNational : AchievementController {

		public PlayInNational() : base() { }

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
			achievement = AchievementConnector.Instance.GetAchievement ("ACHIEVEMENT_ID_PLAY_IN_NATIONAL");
			controller = AchievementConnector.Instance.NewController<PlayInNational> (0);

			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
			ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
		}

		static void MainPlayerChanged() 
		{
			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
		}

		static void HandleOnCompletedMatch(MatchSimulationType simulationType, Match match)
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			if (simulationType == MatchSimulationType.Complete)
			{
				// The team id comes from the main player's LastEndedMatchConsequences.
				// LoadTeamsAsset is the reaction passed for the case where the lookup does not
				// find the team.
				Team team = manager.GetTeamById(manager.MainPlayer.LastEndedMatchConsequences.teamId, TeamNotFoundReaction.LoadTeamsAsset);
				if(team.Data.MacroType == TeamMacroType.National)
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

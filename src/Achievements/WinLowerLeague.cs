/*
 * Unlocks an achievement when the main player wins a league whose level is above 1. Link stores
 * the descriptor and controller, subscribes WonCompetition to the main player and
 * MainPlayerChanged to player changes. WonCompetition resolves the competition from its instance
 * id and checks its type and level.
 */
using FootballManagement;

namespace Achievements
{
    public class WinLowerLeague : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public WinLowerLeague ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQEg");
            controller = AchievementConnector.Instance.NewController<WinLowerLeague> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // The subscription from Link stays on the earlier player object, so the new main
            // player is subscribed here.
            ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
        }

		/// <summary>
		/// Only the competition matters; the team id is not read.
		/// </summary>
		static void WonCompetition (TeamId teamId, int competitionInstanceId)
		{
			// The competition behind the instance carries the type and level tested below.
			CompetitionInstanceData competitionInstance = ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
			CompetitionData competition = competitionInstance.Competition;
			// Level must exceed 1: a level 2 league unlocks, a level 1 league does not, and
			// non-league competitions never do.
			if (competition.Type == CompetitionType.League && competition.Level > 1)
			{
				AchievementManager manager = new AchievementManager(achievement, controller);
				manager.Start();
				controller.Unlock();
				manager.Stop();
			}
		}

        #endregion
    }
}

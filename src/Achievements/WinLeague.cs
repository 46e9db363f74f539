/*
 * Unlocks an achievement when the main player wins any competition of league type. Link stores the
 * descriptor and controller, subscribes WonCompetition to the main player and MainPlayerChanged to
 * player changes. WonCompetition looks up the competition behind the instance id and tests only
 * its type.
 */
using FootballManagement;

namespace Achievements
{
    public class WinLeague : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public WinLeague ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQEQ");
            controller = AchievementConnector.Instance.NewController<WinLeague> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

		static void MainPlayerChanged ()
		{
			// Attaches the win handler to the new main player; the earlier subscription stays on
			// the previous object.
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
		}

		/// <summary>
		/// The team id is not used; the decision depends on the competition alone.
		/// </summary>
		static void WonCompetition (TeamId teamId, int competitionInstanceId)
		{
			// Resolves the instance id to the competition whose type is checked.
			CompetitionInstanceData competitionInstance = ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
			CompetitionData competition = competitionInstance.Competition;
			// League level plays no part, so any league win unlocks.
			if (competition.Type == CompetitionType.League)
			{
				// Unlock runs between Start and Stop of a new manager for this achievement.
				AchievementManager manager = new AchievementManager(achievement, controller);
				manager.Start();
				controller.Unlock();
				manager.Stop();
			}
		}

        #endregion
    }
}

/*
 * Unlocks an achievement when the main player wins a competition of league type. Link stores the
 * descriptor and controller, subscribes WonCompetition to the main player and MainPlayerChanged to
 * player changes. WonCompetition resolves the competition instance id to its competition and tests
 * its type.
 */
using FootballManagement;

namespace Achievements
{
    public class WinChampionshipMatch : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public WinChampionshipMatch ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQBA");
            controller = AchievementConnector.Instance.NewController<WinChampionshipMatch> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

		static void MainPlayerChanged ()
		{
			// Attaches the win handler to the new main player; the subscription from Link stays on
			// the previous object.
			ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
		}

		/// <summary>
		/// The team id is not used; the decision rests on the competition alone.
		/// </summary>
		static void WonCompetition (TeamId teamId, int competitionInstanceId)
		{
			// Two steps lead from the instance id to the competition whose type decides.
			CompetitionInstanceData competitionInstance = ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
			CompetitionData competition = competitionInstance.Competition;
			// Any league level counts; cups and other types do not.
			if (competition.Type == CompetitionType.League)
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

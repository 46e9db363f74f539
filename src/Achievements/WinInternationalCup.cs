/*
 * Unlocks an achievement when the main player wins the final of a global or continental
 * competition. Link stores the descriptor and controller, subscribes WonCompetition to the main
 * player and MainPlayerChanged to player changes. WonCompetition resolves the competition, checks
 * locality first and subtype second, and unlocks only when both pass.
 */
using FootballManagement;

namespace Achievements
{
    public class WinInternationalCup : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public WinInternationalCup ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQMQ");
            controller = AchievementConnector.Instance.NewController<WinInternationalCup> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // The subscription made in Link stays on the earlier player object, so the new main
            // player is subscribed here.
            ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
        }

        /// <summary>
        /// The team id is not consulted; only the competition decides.
        /// </summary>
        static void WonCompetition (TeamId teamId, int competitionInstanceId)
        {
            // The instance id leads to the competition whose locality and subtype are tested.
            CompetitionInstanceData competitionInstance = ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
            CompetitionData competition = competitionInstance.Competition;
            // Either locality qualifies, so continental finals count here as well as global ones.
            if (competition.Locality == CompetitionLocality.Global || competition.Locality == CompetitionLocality.Continental)
            {
                // Winning a non-final competition in either locality does not unlock.
                if (competition.SubType == CompetitionSubType.Final)
                {
                    // Unlock runs between Start and Stop of a manager built from the static
                    // descriptor and controller.
                    AchievementManager manager = new AchievementManager(achievement, controller);
                    manager.Start();
                    controller.Unlock ();
                    manager.Stop();
                }
            }
        }

        #endregion
    }
}

/*
 * Unlocks an achievement when the main player's career goal total passes forty-nine, checked after
 * each completed match. Link fills the static descriptor and controller, subscribes CompletedMatch
 * to the current main player, and subscribes MainPlayerChanged so that a replacement player gets
 * the same handler. An unlock runs between Start and Stop of a new AchievementManager.
 */
using FootballManagement;

namespace Achievements
{
    public class Scores50GoalsInCareer : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public Scores50GoalsInCareer ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQGA");
            controller = AchievementConnector.Instance.NewController<Scores50GoalsInCareer> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // Attaches the handler to the player object MainPlayer returns now, since the earlier
            // subscription stays on the previous object.
            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
        }

        static void CompletedMatch (FootballManagement.MatchSimulationType simulationType, Match match)
        {
            // Only the Complete simulation type leads to a check.
            if (simulationType == FootballManagement.MatchSimulationType.Complete)
            {
                PlayerCategoryStatistics stats = ManagementDataManager.GetInstance ().MainPlayer.Data.GetStatistics (GameModeCategory.Career);
                // Career totals, not season totals: 50 goals unlocks, 49 does not.
                if (stats.goals > 49)
                {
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

/*
 * Unlocks an achievement when the main player's season man-of-the-match count passes nineteen,
 * checked after each completed match. Link stores the descriptor and controller, subscribes
 * CompletedMatch to the main player and MainPlayerChanged to player changes. A qualifying match
 * runs the unlock between Start and Stop of a fresh AchievementManager.
 */
using FootballManagement;

namespace Achievements
{
    public class Win20ManOfTheMatchInSeason : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public Win20ManOfTheMatchInSeason ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQFw");
            controller = AchievementConnector.Instance.NewController<Win20ManOfTheMatchInSeason> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // The new main player needs the match handler too, since the earlier subscription
            // stays on the old object.
            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
        }

        static void CompletedMatch (FootballManagement.MatchSimulationType simulationType, Match match)
        {
            // Only fully simulated matches lead to a check.
            if (simulationType == FootballManagement.MatchSimulationType.Complete)
            {
                // Season statistics are read, not career ones.
                PlayerCategoryStatistics stats = ManagementDataManager.GetInstance ().MainPlayer.Data.GetStatistics (GameModeCategory.Season);
                // Strictly greater than 19: twenty awards in the season unlock, nineteen do not.
                if (stats.manOfTheMatch > 19)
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

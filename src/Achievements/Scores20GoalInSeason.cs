/*
 * Unlocks an achievement when the main player's season goal total passes nineteen, checked after
 * each completed match. Link stores the achievement descriptor and a controller in static fields,
 * then subscribes CompletedMatch to the current main player's match event and MainPlayerChanged to
 * the player-change event. Each match that qualifies runs the unlock between Start and Stop of a
 * fresh AchievementManager.
 */
using FootballManagement;
using UnityEngine;

namespace Achievements
{
    public class Scores20GoalInSeason : AchievementController
    {
        /// <summary>
        /// Assigned in Link before any handler is subscribed, so CompletedMatch always finds both
        /// fields set.
        /// </summary>
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public Scores20GoalInSeason ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQFA");
            controller = AchievementConnector.Instance.NewController<Scores20GoalInSeason> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // The subscription made in Link belongs to the earlier player object, so the new main
            // player needs its own.
            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
        }

        static void CompletedMatch (FootballManagement.MatchSimulationType simulationType, Match match)
        {
            // Matches simulated in any other mode leave the statistics unchecked.
            if (simulationType == FootballManagement.MatchSimulationType.Complete)
            {
                PlayerCategoryStatistics stats = ManagementDataManager.GetInstance ().MainPlayer.Data.GetStatistics (GameModeCategory.Season);
                // Strictly greater than 19: a season total of 20 unlocks, 19 does not.
                if (stats.goals > 19)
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

/*
 * Unlocks an achievement when the main player is named man of the match in a completed match. Link
 * stores the descriptor and controller, subscribes CompletedMatch to the main player and
 * MainPlayerChanged to player changes. CompletedMatch reads the flag from the last ended match's
 * consequences and unlocks when it is set.
 */
using FootballManagement;

namespace Achievements
{
    public class WinManOfTheMatch : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public WinManOfTheMatch ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQAw");
            controller = AchievementConnector.Instance.NewController<WinManOfTheMatch> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // Attaches the match handler to the new main player object; the earlier subscription
            // stays on the old one.
            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
        }

        static void CompletedMatch (FootballManagement.MatchSimulationType simulationType, Match match)
        {
            // Matches simulated in other modes are not checked.
            if (simulationType == FootballManagement.MatchSimulationType.Complete)
            {
                // No competition is looked up, so a man-of-the-match award in any completed match,
                // friendlies included, unlocks.
                EndMatchPlayerConsequences consequences = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
                if (consequences.wasManOfTheMatch)
                {
                    // The unlock runs between Start and Stop of a manager built from the static
                    // descriptor and controller.
                    AchievementManager manager = new AchievementManager(achievement, controller);
                    manager.Start();
                    controller.Unlock();
                    manager.Stop();
                }
            }
        }

        #endregion
    }
}

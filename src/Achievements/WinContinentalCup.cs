/*
 * Unlocks an achievement when the main player wins a continental final. Link stores the descriptor
 * and controller, subscribes WonCompetition to the main player and MainPlayerChanged to player
 * changes. WonCompetition looks up the competition behind the instance id and requires both its
 * locality and its subtype to match.
 */
using FootballManagement;

namespace Achievements
{
    public class WinContinentalCup : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public WinContinentalCup ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQNw");
            controller = AchievementConnector.Instance.NewController<WinContinentalCup> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // The new main player object needs its own subscription, since the one from Link stays
            // on the earlier player.
            ManagementDataManager.GetInstance ().MainPlayer.OnWonCompetition += WonCompetition;
        }

        /// <summary>
        /// Only the competition id is used; the team id plays no part.
        /// </summary>
        static void WonCompetition (TeamId teamId, int competitionInstanceId)
        {
            // Resolves the instance to its competition, which carries locality and subtype.
            CompetitionInstanceData competitionInstance = ManagementDataManager.GetInstance ().GetCompetitionInstanceById (competitionInstanceId);
            CompetitionData competition = competitionInstance.Competition;
            // Both must hold: a global final fails on locality, and a continental competition that
            // is not a final fails on subtype.
            if (competition.Locality == CompetitionLocality.Continental && competition.SubType == CompetitionSubType.Final)
            {
                AchievementManager manager = new AchievementManager(achievement, controller);
                manager.Start();
                controller.Unlock ();
                manager.Stop();
            }
        }

        #endregion
    }
}

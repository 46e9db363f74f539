/*
 * Unlocks an achievement when the main player's sponsor relation reaches 100. Link stores the
 * descriptor and controller, subscribes SponsorsRelationUpdate to the main player and
 * MainPlayerChanged to player changes. The relation event carries no value, so the handler reads
 * the current figure from the player's data.
 */
using FootballManagement;

namespace Achievements
{
    public class SponsorRelationship : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public SponsorRelationship ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQKw");
            controller = AchievementConnector.Instance.NewController<SponsorRelationship> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnSponsorsRelationUpdate += SponsorsRelationUpdate;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // Attaches the relation handler to the player now returned, since the earlier
            // subscription stays on the old object.
            ManagementDataManager.GetInstance ().MainPlayer.OnSponsorsRelationUpdate += SponsorsRelationUpdate;
        }

        /// <summary>
        /// Runs on every relation update and rereads the current figure each time, since the event
        /// passes nothing.
        /// </summary>
        static void SponsorsRelationUpdate ()
        {
            PlayerData data = ManagementDataManager.GetInstance ().MainPlayer.Data;
            // Inclusive threshold: a relation of 100 unlocks, 99 does not.
            if (data.Stats.sponsorsRelation >= 100)
            {
				// The unlock runs between Start and Stop of a manager built from the static
				// descriptor and controller.
				AchievementManager manager = new AchievementManager(achievement, controller);
				manager.Start();
				controller.Unlock();
				manager.Stop();
            }
        }

        #endregion
    }
}

/*
 * Unlocks an achievement when a contract of the main player reaches the signed change. Link stores
 * the descriptor and controller, subscribes MainPlayerChanged to player changes and
 * ContractUpdated to the current main player's contract event. ContractUpdated filters by change
 * type and runs the unlock between Start and Stop of a new AchievementManager.
 */
using FootballManagement;

namespace Achievements
{
    public class SignFirstContract : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public SignFirstContract ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQAQ");
            controller = AchievementConnector.Instance.NewController<SignFirstContract> ();

            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
            ManagementDataManager.GetInstance ().MainPlayer.OnContractUpdate += ContractUpdated;
        }

        static void MainPlayerChanged ()
        {
            // The new main player object needs its own subscription, as the one from Link stays on
            // the earlier player.
            ManagementDataManager.GetInstance ().MainPlayer.OnContractUpdate += ContractUpdated;
        }

        /// <summary>
        /// The contract itself is not inspected; only the kind of change decides.
        /// </summary>
        static void ContractUpdated (PlayerData.ContractChangeType changeType, PlayerContract contract)
        {
            // Other change types, such as relation changes, return without unlocking.
            if (changeType == FootballManagement.PlayerData.ContractChangeType.Signed)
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

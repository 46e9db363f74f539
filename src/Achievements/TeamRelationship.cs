/*
 * Unlocks an achievement when the auxiliary relation on a signed club contract of the main player
 * reaches 100. Link stores the descriptor and controller, subscribes ContractUpdate to the main
 * player and MainPlayerChanged to player changes. ContractUpdate applies its checks in a fixed
 * order: change type, contract phase, contractor team type, relation value.
 */
using FootballManagement;

namespace Achievements
{
    public class TeamRelationship : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public TeamRelationship ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQKQ");
            controller = AchievementConnector.Instance.NewController<TeamRelationship> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnContractUpdate += ContractUpdate;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

		static void MainPlayerChanged ()
		{
			// Subscribes the new main player, as the handler from Link stays attached to the
			// earlier object.
			ManagementDataManager.GetInstance ().MainPlayer.OnContractUpdate += ContractUpdate;
		}

		static void ContractUpdate (PlayerData.ContractChangeType changeType, PlayerContract contract)
        {
            // Signing and other change types are ignored; only relation changes are checked.
            if (changeType == FootballManagement.PlayerData.ContractChangeType.RelationChanged)
            {
                // Contracts still in another phase are skipped before the contractor is read.
                if (contract.Data.phase == ContractPhase.Signed)
                {
                    // Contractor casts the contractor to Team and throws if it is not one.
                    Team team = contract.Contractor;
                    // Teams of any other macro type do not count.
                    if (team.Data.MacroType == TeamMacroType.Club)
                    {
                        // Inclusive threshold: an auxiliary relation of 100 unlocks, 99 does not.
                        if (contract.Data.auxiliaryRelation >= 100)
                        {
							AchievementManager manager = new AchievementManager(achievement, controller);
							manager.Start();
							controller.Unlock();
							manager.Stop();
                        }
                    }
                }
            }
        }

        #endregion
    }
}

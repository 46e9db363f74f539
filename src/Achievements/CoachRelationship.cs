/*
 * Unlocks the relationship achievement when a signed club contract's relation reaches 100. Link
 * stores the descriptor and controller and subscribes ContractUpdate to the main player and to
 * player changes. It runs no startup check, so only a later contract event can unlock it.
 */
using FootballManagement;

namespace Achievements
{
    public class CoachRelationship : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        public CoachRelationship()
        {
        }

        public override void Bind()
        {

        }

        public override void Unbind()
        {

        }

        public static void Link()
        {
            achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_COACH_RELATIONSHIP");
            controller = AchievementConnector.Instance.NewController<CoachRelationship>();

            ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
        }

        private static void MainPlayerChanged()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
        }

        private static void ContractUpdate(PlayerData.ContractChangeType changeType, PlayerContract contract)
        {
            // Each nested test must pass in turn: the event is a relation change, the contract is
            // signed, the contractor is a club and the relation is at least 100. A relation of 99
            // on a signed club contract stays locked, while 100 or more unlocks.
            if (changeType == PlayerData.ContractChangeType.RelationChanged)
            {
                if (contract.Data.phase == ContractPhase.Signed)
                {
                    var team = contract.Contractor;
                    if (team.Data.MacroType == TeamMacroType.Club)
                    {
                        if (contract.Data.relation >= 100)
                        {
                            AchievementManager _mgr = new AchievementManager(achievement, controller);
                            _mgr.Start();
                            controller.Unlock();
                            _mgr.Stop();
                        }
                    }
                }
            }
        }
    }
}

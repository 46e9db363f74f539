/*
 * Unlocks the 10M money achievement once the main player's money reaches 10000000. Link stores the
 * descriptor and controller and subscribes MoneyUpdate to money changes and to player changes. It
 * does not test the current balance, so only a later money update can unlock.
 */
using FootballManagement;

namespace Achievements
{
    public class EarnMoney10M : AchievementController
    {
        private const int moneyToReach = 10000000;
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        public EarnMoney10M()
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
            achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_EARN_MONEY_10M");
            controller = AchievementConnector.Instance.NewController<EarnMoney10M>();

            ManagementDataManager.GetInstance().MainPlayer.OnMoneyUpdate += MoneyUpdate;
            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
        }

        private static void MainPlayerChanged()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnMoneyUpdate += MoneyUpdate;
        }

        private static void MoneyUpdate()
        {
            var data = ManagementDataManager.GetInstance().MainPlayer.Data;
            // The comparison uses >=, so 9999999 stays locked and exactly 10000000 unlocks. Each
            // update at or above the threshold reruns the unlock sequence.
            if (data.Stats.money >= moneyToReach)
            {
                AchievementManager _mgr = new AchievementManager(achievement, controller);
                _mgr.Start();
                controller.Unlock();
                _mgr.Stop();
            }
        }
    }
}

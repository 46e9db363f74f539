/*
 * Unlocks the shoes achievement from the main player's consumables. Link stores the descriptor and
 * controller statically and subscribes ItemAdded to consumable updates and to player changes. It
 * then checks the consumables already held. The startup check and the event handler apply
 * different tests, so the same shoes can pass one and fail the other.
 */
using System.Collections.Generic;
using FootballManagement;

namespace Achievements
{
    public class BuyShoes : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        public BuyShoes()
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
            achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_BUY_SHOES");
            controller = AchievementConnector.Instance.NewController<BuyShoes>();

            ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += ItemAdded;
            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
            VerifyItems();
        }

        private static void VerifyItems()
        {
            var playeritems = new Dictionary<ConsumableType, List<PlayerConsumable>>();
            ManagementDataManager.GetInstance().MainPlayer.Data.GetConsumables(ref playeritems);
            // Any FootballShoes entry in the map counts here, whatever its level.
            if (playeritems.ContainsKey(ConsumableType.FootballShoes))
            {
                CheckItem();
            }
        }

        private static void MainPlayerChanged()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += ItemAdded;
        }

        private static void CheckItem()
        {
            AchievementManager _mgr = new AchievementManager(achievement, controller);
            _mgr.Start();
            controller.Unlock();
            _mgr.Stop();
        }

        static void ItemAdded(PlayerData.ConsumableUpdateType type, int id)
        {
            var itemdata = ManagementDataManager.GetInstance().GetConsumableById(id);
            // The update type is not checked. Only shoes above level 1 unlock, so an update for
            // level-1 shoes is ignored while level 2 unlocks.
            if (itemdata.Type == ConsumableType.FootballShoes && itemdata.Level > 1)
            {
                CheckItem();
            }
        }
    }
}

/*
 * Unlocks the house achievement once the main player owns an item of type House. Link resolves the
 * descriptor and a controller into static fields. It then subscribes ItemAdded to the main
 * player's item-added event and to player changes. Finally it scans the items already owned, so a
 * house bought before linking also counts. Both the scan and the handler end in CheckItem, which
 * starts a manager, unlocks and stops it.
 */
using System.Collections.Generic;
using FootballManagement;

namespace Achievements
{
    public class BuyHouse : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        public BuyHouse()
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
            achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_BUY_HOUSE");
            controller = AchievementConnector.Instance.NewController<BuyHouse>();

            ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += ItemAdded;
            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
            VerifyItems();
        }

        private static void VerifyItems()
        {
            var playeritems = new List<int>();
            ManagementDataManager.GetInstance().MainPlayer.Data.GetItemsIds(ref playeritems);
            // The loop breaks at the first house, so owning two houses still runs CheckItem once
            // per scan. An empty item list leaves the achievement locked.
            for (int i = 0; i < playeritems.Count; i++)
            {
                var item = ManagementDataManager.GetInstance().GetPlayerItemById(playeritems[i]);
                if (item.Type == ItemType.House)
                {
                    CheckItem();
                    break;
                }
            }
        }

        private static void MainPlayerChanged()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += ItemAdded;
        }

        /// <summary>
        /// A fresh manager is built from the static fields on every call, so Link must have run
        /// first. Every qualifying purchase repeats the whole sequence.
        /// </summary>
        private static void CheckItem()
        {
            AchievementManager _mgr = new AchievementManager(achievement, controller);
            _mgr.Start();
            controller.Unlock();
            _mgr.Stop();
        }

        static void ItemAdded(int id)
        {
            var itemdata = ManagementDataManager.GetInstance().GetPlayerItemById(id);
            if (itemdata.Type == ItemType.House)
            {
                CheckItem();
            }
        }
    }
}

/*
 * Unlocks the vehicle achievement when the main player owns a boat, car or jet. Link fills the
 * static descriptor and controller and subscribes ItemAdded to item additions and to player
 * changes. It then scans current items, so vehicles owned before linking still count. The scan and
 * the handler use the same three-type test and both call CheckItem.
 */
using System.Collections.Generic;
using FootballManagement;

namespace Achievements
{
    public class BuyVehicle : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        public BuyVehicle()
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
            achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_BUY_VEHICLE");
            controller = AchievementConnector.Instance.NewController<BuyVehicle>();

            ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += ItemAdded;
            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
            VerifyItems();
        }

        private static void VerifyItems()
        {
            var playeritems = new List<int>();
            ManagementDataManager.GetInstance().MainPlayer.Data.GetItemsIds(ref playeritems);
            // The loop breaks after the first matching vehicle, so owning both a car and a jet
            // still runs CheckItem once. No items means no unlock.
            for (int i = 0; i < playeritems.Count; i++)
            {
                var item = ManagementDataManager.GetInstance().GetPlayerItemById(playeritems[i]);
                if (item.Type == ItemType.Boat || item.Type == ItemType.Car || item.Type == ItemType.Jet)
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
        /// A new manager is built per call from the static fields, so Link must have run before any
        /// event arrives. Each qualifying purchase repeats the full start, unlock and stop
        /// sequence.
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
            if (itemdata.Type == ItemType.Boat || itemdata.Type == ItemType.Car || itemdata.Type == ItemType.Jet)
            {
                CheckItem();
            }
        }
    }
}

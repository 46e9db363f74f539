/*
 * Unlocks an achievement when the main player owns as many house items as the catalogue lists.
 * Link stores the achievement and controller, subscribes to item additions and main-player
 * changes, then checks right away. Every item addition, of any type, reruns the count check.
 */
using UnityEngine;

using FootballManagement;

namespace Achievements
{
	public class BuyAllHouses : AchievementController
	{
		static private IAchievementDescriptor achievement;
		static private IAchievementController controller;
		
		public override void Bind () {}

		public override void Unbind () {}

		static public void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_BUY_ALL_HOUSES");
			controller = AchievementConnector.Instance.NewController<BuyAllHouses>(0);
			
			ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += ItemAdded;
			ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			
			CheckItems();
		}

		static void MainPlayerChanged()
		{
			ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += ItemAdded;
		}

		static void CheckItems()
		{
			var total = ManagementDataManager.GetInstance().GetNumPlayerItemsByType(ItemType.House);
			var n = ManagementDataManager.GetInstance().MainPlayer.Data.GetNumItems(ItemType.House);
			// Only counts are compared; with no houses in the catalogue and none owned, both are
			// zero and the achievement unlocks.
			if(n == total)
			{
				var manager = new AchievementManager(achievement, controller);
				
				manager.Start();
				controller.Unlock();
				manager.Stop();
			}
		}

		static void ItemAdded(int id)
		{
			// The item ID is not used; any addition triggers a full recount.
			CheckItems();
		}
	}
}

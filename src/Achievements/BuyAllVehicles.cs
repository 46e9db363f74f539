/*
 * Unlocks an achievement when the main player owns as many boats, cars and jets combined as the
 * catalogue offers in those three types. Link stores the achievement and controller, hooks item
 * additions and main-player changes, and checks ownership at once; any item addition repeats the
 * check.
 */
using UnityEngine;

using FootballManagement;

namespace Achievements
{
	public class BuyAllVehicles : AchievementController
	{
		static private IAchievementDescriptor achievement;
		static private IAchievementController controller;
		
		public override void Bind () {}

		public override void Unbind () {}

		static public void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_BUY_ALL_VEHICLES");
			controller = AchievementConnector.Instance.NewController<BuyAllVehicles>(0);
			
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
			// Catalogue total across the three vehicle types, e.g. 3 boats + 4 cars + 2 jets = 9.
			var total = ManagementDataManager.GetInstance().GetNumPlayerItemsByType(ItemType.Boat);
			total += ManagementDataManager.GetInstance().GetNumPlayerItemsByType(ItemType.Car);
			total += ManagementDataManager.GetInstance().GetNumPlayerItemsByType(ItemType.Jet);
			var n = ManagementDataManager.GetInstance().MainPlayer.Data.GetNumItems(ItemType.Boat);
			n += ManagementDataManager.GetInstance().MainPlayer.Data.GetNumItems(ItemType.Car);
			n += ManagementDataManager.GetInstance().MainPlayer.Data.GetNumItems(ItemType.Jet);

			// Only the sums are compared, e.g. 9 owned against 9 listed unlocks however they split
			// across the types.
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
			CheckItems();
		}
	}
}

/*
 * Unlocks an achievement when the count of accessory-type items the main player owns equals the
 * number in the catalogue. Link stores the achievement and controller, hooks item additions and
 * main-player changes, then checks current ownership at once. Any added item reruns the
 * comparison.
 */
using UnityEngine;

using FootballManagement;

namespace Achievements
{
	public class BuyAllLuxuryGoods : AchievementController
	{
		static private IAchievementDescriptor achievement;
		static private IAchievementController controller;
		
		public override void Bind () {}

		public override void Unbind () {}

		static public void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_BUY_ALL_LUXURY_GOODS");
			controller = AchievementConnector.Instance.NewController<BuyAllLuxuryGoods>(0);
			
			ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += ItemAdded;
			ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			
			CheckItems();
		}

		static void MainPlayerChanged()
		{
			// Attaches the handler to the new main player so later additions still trigger the
			// check.
			ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += ItemAdded;
		}

		static void CheckItems()
		{
			var total = ManagementDataManager.GetInstance().GetNumPlayerItemsByType(ItemType.Accessory);
			var n = ManagementDataManager.GetInstance().MainPlayer.Data.GetNumItems(ItemType.Accessory);

			// An empty category on both sides compares as equal, so zero of zero unlocks too.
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

/*
 * Unlocks an achievement as soon as the main player owns an item of the accessory type. Link must
 * run once the manager has a main player: it fetches the achievement and a controller, subscribes
 * to item-added events and to main-player changes, then checks items already owned. Each new main
 * player gets the item handler attached, so purchases made later are checked too.
 */
using UnityEngine;

using FootballManagement;

namespace Achievements
{
	public class BuyAccessory : AchievementController
	{
		static private IAchievementDescriptor achievement;
		static private IAchievementController controller;
		
		public override void Bind () {}

		public override void Unbind () {}

		static public void Link()
		{
			// Both statics must be set before any check, since CheckItem reads them.
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_BUY_ACCESSORY");
			controller = AchievementConnector.Instance.NewController<BuyAccessory>(0);
			
			ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += ItemAdded;
			ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			
			VerifyItems();
		}

		static void VerifyItems()
		{
			var items = new System.Collections.Generic.List<int>();
			// The list is filled through ref, so it holds the main player's item IDs.
			ManagementDataManager.GetInstance().MainPlayer.Data.GetItemsIds(ref items);

			System.Collections.Generic.List<int>.Enumerator e = items.GetEnumerator();
			while(e.MoveNext())
			{
				var item = ManagementDataManager.GetInstance().GetPlayerItemById(e.Current);
				if(item.Type == ItemType.Accessory)
				{
					// One accessory is enough; break stops the loop from unlocking again for later
					// accessories.
					CheckItem();
					break;
				}
			}
		}

		static void MainPlayerChanged()
		{
			// Attaches the handler to the new main player so its purchases are also checked.
			ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += ItemAdded;
		}

		static void CheckItem()
		{
			// Unlock runs between Start and Stop on a manager built for this achievement and
			// controller.
			var manager = new AchievementManager(achievement, controller);

			manager.Start();
			controller.Unlock();
			manager.Stop();
		}

		static void ItemAdded(int id)
		{
			var item = ManagementDataManager.GetInstance().GetPlayerItemById(id);
			if(item.Type == ItemType.Accessory)
			{
				CheckItem();
			}
		}
	}
}

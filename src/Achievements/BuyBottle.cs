/*
 * Unlocks an achievement when the main player has a drink consumable. Link stores the achievement
 * and controller, subscribes to consumable updates and main-player changes, then checks the
 * consumables already held. Each later consumable update looks up the consumable by ID and unlocks
 * if it is a drink.
 */
using UnityEngine;

using FootballManagement;

namespace Achievements
{
	public class BuyBottle : AchievementController
	{
		static private IAchievementDescriptor achievement;
		static private IAchievementController controller;
		
		public override void Bind () {}

		public override void Unbind () {}

		static public void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_BUY_BOTTLE");
			controller = AchievementConnector.Instance.NewController<BuyBottle>(0);
			
			ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += ItemAdded;
			ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			
			VerifyItems();
		}

		static void VerifyItems()
		{
			var items = new System.Collections.Generic.Dictionary<ConsumableType, System.Collections.Generic.List<PlayerConsumable> >();
			// Filled through ref with the main player's consumables grouped by type.
			ManagementDataManager.GetInstance().MainPlayer.Data.GetConsumables(ref items);

			// Only the presence of the Drink key is tested; the size of its list is not.
			if(items.ContainsKey(ConsumableType.Drink))
			{
				CheckItem();
			}
		}

		static void MainPlayerChanged()
		{
			ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += ItemAdded;
		}

		static void CheckItem()
		{
			var manager = new AchievementManager(achievement, controller);

			manager.Start();
			controller.Unlock();
			manager.Stop();
		}

		/// <summary>
		/// The update type is ignored, so any update about a drink consumable unlocks.
		/// </summary>
		static void ItemAdded(PlayerData.ConsumableUpdateType type, int id)
		{
			var consumable = ManagementDataManager.GetInstance().GetConsumableById(id);
			if(consumable.Type == ConsumableType.Drink)
			{
				CheckItem();
			}
		}
	}
}

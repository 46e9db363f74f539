/*
 * Shop entry for one consumable: SetInfo passes the consumable's id, purchase time and skip gold
 * price to the base ItemShop setup and keeps the data for price queries. Discounted prices come
 * from the base class's discount helpers, while the NotSaled getters return the raw money and gold
 * prices.
 */
using UnityEngine;

using FootballManagement;

namespace UIMenu
{
		public class ItemShopConsumable: ItemShop
		{
				#region private vars
				private ConsumableData itemShopData; 		
				#endregion
				
				protected override void InternalAwake ()
				{
						
				}

				public void SetInfo(string spriteItemName, ConsumableData consumableItemInfo, int nIndex, string atlasName)
				{								
						SetInfo (spriteItemName, PlayerItemType.Consumable, nIndex, atlasName, consumableItemInfo.ID, consumableItemInfo.PurchaseTime, consumableItemInfo.SkipTimeGoldPrice);
						itemShopData = consumableItemInfo;																				
				}
				
				public ConsumableData ItemShopData {
						get { return itemShopData; } 
				}
				
				public int GetMoneyPrice
				{
					get{return GetMoneyPriceWithDiscount(itemShopData.MoneyPrice);}
				}
				
				public int GetGoldPrice
				{
					get{return GetGoldPriceWithDiscount(itemShopData.GoldPrice);}
				}
				
				public int GetNotSaledMoneyPrice
				{
					get{return itemShopData.MoneyPrice;}
				}
				
				public int GetNotSaledGoldPrice
				{
					get{return itemShopData.GoldPrice;}
				}	
				
				// Use this for deallocation
				private void OnDestroy ()
				{
						
				}
		}
}

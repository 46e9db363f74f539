/*
 * Shop entry for one player item: SetInfo passes the item's id, purchase time and skip gold price
 * to the base ItemShop setup and keeps the data for price queries. Discounted prices come from the
 * base class's discount helpers, and the NotSaled getters return the raw prices.
 * SetSpriteOwnedEnable shows the owned marker with alpha 1 or hides it with alpha 0, leaving the
 * sprite object active.
 */
using UnityEngine;

using FootballManagement;

namespace UIMenu
{
		public class ItemShopPlayerItem : ItemShop
		{
				#region Canviar a prefabs
				[SerializeField] private UISprite spriteOwned;
				#endregion			
            	
				#region private vars
				private PlayerItemData itemShopData;          		
				#endregion
				
				protected override void InternalAwake ()
				{
						
				}

				public void SetInfo(string spriteItemName, PlayerItemData PlayerItemInfo, int nIndex, string atlasName)
				{								
						SetInfo (spriteItemName, PlayerItemType.Item, nIndex, atlasName, PlayerItemInfo.ID, PlayerItemInfo.PurchaseTime, PlayerItemInfo.SkipTimeGoldPrice);
						itemShopData = PlayerItemInfo;																				
				}
				
				public PlayerItemData ItemShopData {
						get { return itemShopData; } 
				}
				
				public void SetSpriteOwnedEnable(bool isOwned)
				{
						spriteOwned.alpha = isOwned ? 1.0f : 0.0f;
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
						spriteOwned = null;
				}
		}
}

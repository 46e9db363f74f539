/*
 * Fills the shared shop panel for one-off player items that are owned once bought, and steps
 * through a list of them. Ownership is checked and recorded through GameLogic.GameInfo, keyed by
 * the hash of the item's ID string, so every check and every AddItem must hash the same way.
 * InternalReset picks the start position from ownership, and InternalUpdateUI refreshes labels and
 * buttons for the selection. A purchase records the item, posts a metrics event, refreshes and
 * then calls OnNext. Prices for the base class are read from the item at the current index rather
 * than from selectedItemShop.
 */
using System;
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
	public class ItemShopContentPlayerItems : ItemShopContent
	{
	

		/// <summary>
		/// Shown only for owned items and always locked, so it acts as a disabled marker rather
		/// than an action.
		/// </summary>
		[SerializeField] private ButtonShop buttonAlreadyBuy;

		protected override void InternalInit()
		{
		
		}
	
		/// <summary>
		/// Marks each list entry with its owned sprite, using the same hashed-ID ownership check.
		/// </summary>
		private void SetUpOwnedSprite()
		{
			for (int i = 0; i < this.itemsShopInfo.itemsShopList.Count; ++i)
			{
				ItemShopPlayerItem itemShop = (this.itemsShopInfo.itemsShopList[i] as ItemShopPlayerItem);
				bool hasItem = GameLogic.GameInfo.HasItem(itemShop.ItemShopData.ID.GetHashCode());
				itemShop.SetSpriteOwnedEnable(hasItem);
			}
		}

		protected override void InternalUpdateUI()
		{
			this.shopContent.labelItemValue.alpha = 1f;
			ItemShopPlayerItem selectedItemShopPlayerItem = this.selectedItemShop as ItemShopPlayerItem;
			
			if (selectedItemShop != null)
			{
				bool hasItem = GameLogic.GameInfo.HasItem(selectedItemShopPlayerItem.ItemShopData.ID.GetHashCode());
				// Shipping is never active here, so UpdateUI hides the shipping widgets, shows the
				// buy container and stops any shipping for this id.
				bool inShippingTime = false;
				
				this.shopContent.UpdateUI(selectedItemShopPlayerItem.ItemShopData.ID.GetHashCode(), hasItem, inShippingTime, selectedItemShopPlayerItem.SkipShippingPrice, selectedItemShopPlayerItem.ShippingTime, RemoveShipping);

				this.buttonAlreadyBuy.gameObject.SetActive(hasItem);
				this.buttonAlreadyBuy.LockButton();
				
				this.UpdateButtonUI(selectedItemShopPlayerItem, hasItem);
				// Fills the <energyRestore> placeholder and then the <style> placeholder of the
				// localized description.
				this.shopContent.labelItemValue.text = LanguageLabelManager.Instance().GetText(selectedItemShopPlayerItem.ItemShopData.ID).Replace("<energyRestore>", selectedItemShopPlayerItem.ItemShopData.EnergyRestore.ToString());
				this.shopContent.labelItemValue.text = this.shopContent.labelItemValue.text.Replace("<style>", selectedItemShopPlayerItem.ItemShopData.Style.ToString());
				this.shopContent.labelCurrentItem.text = LanguageLabelManager.Instance().GetText(selectedItemShopPlayerItem.ItemShopData.ID + "-name");
				this.shopContent.labelLevelItem.text = LanguageLabelManager.Instance().GetText("Level") + " " + (this.itemsShopInfo.GetCurrentItemIndex() + 1);
				this.shopContent.labelItemDesc.alpha = 0f;
				
				// Because inShippingTime is false, this reduces to: the item has a shipping time
				// and is not owned.
				this.shopContent.ShippingIcon.SetActive(selectedItemShopPlayerItem.ShippingTime > 0 && !inShippingTime && !hasItem);
			}
		}

		protected override void InternalUpdateAfterBuy()
		{
			ItemShopPlayerItem selectedItemShopPlayerItem = this.selectedItemShop as ItemShopPlayerItem;
			// Ownership is recorded before the refresh, so the buy buttons hide and Next turns
			// bright for this item.
			GameLogic.GameInfo.AddItem(selectedItemShopPlayerItem.ItemShopData.ID.GetHashCode());
			MetricsEvents.PostPurchaseItem(selectedItemShopPlayerItem.ItemShopData.ID,selectedItemShopPlayerItem.ItemShopData.Type.ToString(),selectedItemShopPlayerItem.ItemShopData.Level);
			this.InternalUpdateUI();
			this.OnNext();
		}

		/// <summary>
		/// Scans from the end for the highest-index owned item and selects the one after it, or
		/// that item itself if it is last. For example, with 4 items where indexes 0 and 1 are
		/// owned, index 2 is selected; with nothing owned, the selection is left as it was.
		/// </summary>
		protected override void InternalReset()
		{
			this.shopContent.statistic.gameObject.SetActive(false);
			for (int i = this.itemsShopInfo.itemsShopList.Count-1;  i >= 0; i--)
			{

				ItemShopPlayerItem itemShop = (this.itemsShopInfo.itemsShopList[i] as ItemShopPlayerItem);
				


				if (GameLogic.GameInfo.HasItem(itemShop.ItemShopData.ID.GetHashCode()))
				{
					if (i < this.itemsShopInfo.itemsShopList.Count - 1) 
					{
						this.selectedItemShop = this.itemsShopInfo.itemsShopList[i+1];
						this.itemsShopInfo.SetCurrentItemIndex(i+1);
					}
					else 
					{
						this.selectedItemShop = this.itemsShopInfo.itemsShopList[i];
						this.itemsShopInfo.SetCurrentItemIndex(i);
					}
					break;
				}

			
			}
		}
		
		/// <summary>
		/// The button texts use the item data's base prices, while the sale ticket compares the
		/// sale-aware getters.
		/// </summary>
		private void UpdateButtonUI(ItemShopPlayerItem selectedItemShopPlayerItem ,bool hasItem)
		{

			this.shopContent.buttonBuyMoney.SetLabelText(selectedItemShopPlayerItem.ItemShopData.MoneyPrice.ToStringMKVal());
			this.shopContent.buttonBuyGold.SetLabelText(selectedItemShopPlayerItem.ItemShopData.GoldPrice.ToStringMKVal());
			

			this.shopContent.salesTicket.SetOldPrice(selectedItemShopPlayerItem.GetNotSaledMoneyPrice.ToStringMKVal());
			this.shopContent.salesTicket.SetActive(selectedItemShopPlayerItem.GetMoneyPrice != selectedItemShopPlayerItem.GetNotSaledMoneyPrice);
			
			selectedItemShopPlayerItem.SetUnlockColor();

			if (this.itemsShopInfo.HasPrev())
			{
				this.shopContent.buttonPreviouse.enabled = true;
			}
			else
			{
				this.shopContent.buttonPreviouse.enabled = false;
			}
			
			if (this.itemsShopInfo.HasNext())
			{
				this.shopContent.buttonNext.enabled = true;
			}
			else
			{
				this.shopContent.buttonNext.enabled = false;
			}
			
			// Next is dimmed until the current item is owned, even when HasNext has enabled it.
			this.shopContent.buttonNext.alpha = (this.InternalUnlockCondition()) ? 1f : 0.3f;
			this.shopContent.buttonPreviouse.alpha = (this.itemsShopInfo.GetCurrentItemIndex() == 0) ? 0.3f : 1f;
			
			// A zero price hides that button; otherwise the button shows until the item is owned.
			if (selectedItemShopPlayerItem.ItemShopData.GoldPrice == 0)
			{
				this.shopContent.buttonBuyGold.gameObject.SetActive(false);
			}
			else
			{
				this.shopContent.buttonBuyGold.gameObject.SetActive(!hasItem);
				this.shopContent.AdjustSpriteOnLabel(this.shopContent.buttonBuyGold.GetLabel(), this.shopContent.spriteGold);
			}
			
			
			// "or" is shown only when both buy buttons are visible.
			if (selectedItemShopPlayerItem.ItemShopData.GoldPrice > 0 && selectedItemShopPlayerItem.ItemShopData.MoneyPrice > 0 && !hasItem)
			{
				this.shopContent.labelOr.alpha = 1f;
			}
			else
			{
				this.shopContent.labelOr.alpha = 0f;
			}
			
			if (selectedItemShopPlayerItem.ItemShopData.MoneyPrice == 0)
			{
				this.shopContent.buttonBuyMoney.gameObject.SetActive(false);
			}
			else
			{
				this.shopContent.buttonBuyMoney.gameObject.SetActive(!hasItem);
				this.shopContent.AdjustSpriteOnLabel(this.shopContent.buttonBuyMoney.GetLabel(), this.shopContent.spriteMoney);
			}

			selectedItemShopPlayerItem.SetSpriteOwnedEnable(hasItem);

		}

		private void OnUnlockPressed()
		{
			this.PlayClick();
		}

		protected override bool InternalUnlockCondition()
		{
			// Reads by the current index; InternalReset sets the index and selectedItemShop
			// together.
			ItemShopPlayerItem selectedItemShopPlayerItem = this.itemsShopInfo.itemsShopList[this.itemsShopInfo.GetCurrentItemIndex()] as ItemShopPlayerItem;
			bool unlockCondition = GameLogic.GameInfo.HasItem(selectedItemShopPlayerItem.ItemShopData.ID.GetHashCode());
			return unlockCondition;
		}

		protected virtual int GetMoneyPrice()
		{
			ItemShopPlayerItem selectedItemShopPlayerItem = this.itemsShopInfo.itemsShopList[this.itemsShopInfo.GetCurrentItemIndex()] as ItemShopPlayerItem;
			return selectedItemShopPlayerItem.GetMoneyPrice;
		}

		protected virtual int GetGoldPrice()
		{
			ItemShopPlayerItem selectedItemShopPlayerItem = this.itemsShopInfo.itemsShopList[this.itemsShopInfo.GetCurrentItemIndex()] as ItemShopPlayerItem;
			return selectedItemShopPlayerItem.GetGoldPrice;
		}

		protected override int InternalGetMoneyPrice()
		{
			return this.GetMoneyPrice();
		}
		
		protected override int InternalGetGoldPrice()
		{
			return this.GetGoldPrice();
		}
		
		protected override void InternalOnSelectedItem()
		{
			InternalUpdateUI();
		}
		
		public override void Dealloc()
		{
			base.Dealloc();
		}


	}
}

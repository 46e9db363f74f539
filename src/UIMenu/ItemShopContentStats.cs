/*
 * Fills the shared shop panel for equippable consumables that raise player statistics, covering
 * buying, equipping and a statistics preview. Ownership is checked through HasConsumable by the
 * hash of the item ID, and the equipped item is tracked per item Type through GetCurrentEquipped.
 * Selecting an item loads its stats into the statistic panel and then refreshes. Buying adds and
 * equips the item, refreshes, updates the player skill display and calls OnNext. InternalReset
 * picks a start item from what the player owns, but only when something of that type is already
 * equipped.
 */
using System;
using UnityEngine;
using FootballManagement;

namespace UIMenu
{

	public class ItemShopContentStats : ItemShopContent
	{
	

		[SerializeField] private ButtonShop buttonEquip;
		
	

		protected override void InternalInit()
		{
			
		}
	
		private void SetUpOwnedSprite()
		{

		}

		/// <summary>
		/// The statistic panel receives the data of each item as it is added.
		/// </summary>
		protected override void InternalAddItem(ItemShop itemShop)
		{
			ItemShopConsumable selectedItemShopConsumable = itemShop as ItemShopConsumable;
			
			this.shopContent.statistic.SetStatValues(selectedItemShopConsumable.ItemShopData);
		}
		
		protected override void InternalUpdateUI()
		{

			// UpdateButtonUI decides which buttons are visible; the code below only sets their
			// texts and the equip state.
			ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;
			this.UpdateButtonUI(selectedItemShopConsumable);

			// The equipped item gets a locked button showing the equipped message; any other owned
			// item gets a reset button offering to equip.
			if (this.IsItemEquipped())
			{
				this.buttonEquip.SetLabelText(LanguageLabelManager.Instance().GetText("ShopEquippedMessage"));
				this.buttonEquip.LockButton();
			}
			else
			{
				this.buttonEquip.SetLabelText(LanguageLabelManager.Instance().GetText("ShopEquipMessage"));
				this.buttonEquip.ResetSpriteButton();
			}

			// A negative price is shown as the localized "free" text. Zero still shows as a
			// number, although UpdateButtonUI hides any button whose base price is zero.
			string moneyLabel = selectedItemShopConsumable.GetMoneyPrice >= 0 ? selectedItemShopConsumable.GetMoneyPrice.ToStringMKVal() : LanguageLabelManager.Instance().GetText("free").ToUpper();
			string goldLabel = selectedItemShopConsumable.GetGoldPrice >= 0 ? selectedItemShopConsumable.GetGoldPrice.ToStringMKVal() : LanguageLabelManager.Instance().GetText("free");
			
			string oldPriceLabel = selectedItemShopConsumable.GetNotSaledMoneyPrice >= 0 ? 
				selectedItemShopConsumable.GetNotSaledMoneyPrice.ToStringMKVal() : LanguageLabelManager.Instance().GetText("free").ToUpper();
			
			this.shopContent.buttonBuyMoney.SetLabelText(moneyLabel);
			this.shopContent.buttonBuyGold.SetLabelText(goldLabel);

			this.shopContent.salesTicket.SetOldPrice(oldPriceLabel);
			// The ticket appears when the undiscounted money price differs from the current one,
			// e.g. 1000 against 800.
			this.shopContent.salesTicket.SetActive(selectedItemShopConsumable.GetNotSaledMoneyPrice != selectedItemShopConsumable.GetMoneyPrice);
			
			//labels xOffset adjustment
			this.shopContent.AdjustSpriteOnLabel(this.shopContent.buttonBuyMoney.GetLabel(), this.shopContent.spriteMoney);
			this.shopContent.AdjustSpriteOnLabel(this.shopContent.buttonBuyGold.GetLabel(), this.shopContent.spriteGold);
			

			this.shopContent.labelLevelItem.text = LanguageLabelManager.Instance().GetText("Level") + " " + (this.itemsShopInfo.GetCurrentItemIndex() + 1);
			this.shopContent.labelCurrentItem.text = LanguageLabelManager.Instance().GetText(selectedItemShopConsumable.ItemShopData.ID + "-name");
			this.shopContent.labelItemDesc.alpha = 0f;
			
			this.shopContent.ShippingIcon.SetActive(false);			
		}



		/// <summary>
		/// Does nothing when the selection is already equipped. Otherwise it equips the item,
		/// refreshes so the button turns to the locked equipped state, and then updates the player
		/// skill display with the item's data.
		/// </summary>
		public void OnEquipPressed()
		{

			if(!this.IsItemEquipped())
			{
				this.PlayClick();
			
				ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;
				GameLogic.GameInfo.EquipConsumable(selectedItemShopConsumable.ItemShopData);
				this.InternalUpdateUI();
			
				this.shopContent.statistic.UpdatePlayerSkill(selectedItemShopConsumable.ItemShopData);
			
				this.buttonEquip.SetLabelText(LanguageLabelManager.Instance().GetText("ShopEquippedMessage"));

			}
		}

		/// <summary>
		/// Compares the hashed IDs of the selection and of the item currently equipped for its
		/// Type; nothing equipped gives false.
		/// </summary>
		private bool IsItemEquipped()
		{
			ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;
			ConsumableData currentEquipped = GameLogic.GameInfo.GetCurrentEquipped(selectedItemShopConsumable.ItemShopData.Type);
			return (currentEquipped != null && currentEquipped.ID.GetHashCode() == selectedItemShopConsumable.ItemShopData.ID.GetHashCode());
		}

		protected override void InternalUpdateAfterBuy()
		{
			ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;
			// Adds and equips in one call before the refresh, so the equip button already shows as
			// equipped.
			GameLogic.GameInfo.AddEquipConsumable(selectedItemShopConsumable.ItemShopData);
			this.InternalUpdateUI();
			this.shopContent.statistic.UpdatePlayerSkill(selectedItemShopConsumable.ItemShopData);
			this.OnNext();
		}
		
		/// <summary>
		/// Ownership drives every visibility rule here: the equip button shows only for owned
		/// items, buy buttons only for unowned items with a non-zero base price, and "or" only when
		/// both buy buttons show. Next is bright only when the current item is owned and a next
		/// item exists.
		/// </summary>
		private void UpdateButtonUI(ItemShopConsumable selectedItemShopConsumable)
		{

			bool hasItem = GameLogic.GameInfo.HasConsumable(selectedItemShopConsumable.ItemShopData.ID.GetHashCode());
			// Shipping is never active here, so UpdateUI hides the shipping widgets and stops any
			// shipping for this id.
			bool inShippingTime = false;
			
			this.shopContent.UpdateUI(selectedItemShopConsumable.ItemShopData.ID.GetHashCode(), hasItem, inShippingTime, selectedItemShopConsumable.SkipShippingPrice, selectedItemShopConsumable.ShippingTime, RemoveShipping);

			this.shopContent.statistic.gameObject.SetActive(true);
			this.shopContent.buttonPreviouse.enabled = this.itemsShopInfo.HasPrev();

			this.shopContent.buttonNext.enabled = this.itemsShopInfo.HasNext();
			this.shopContent.buttonNext.alpha = this.InternalUnlockCondition() && this.itemsShopInfo.HasNext() ? 1f : 0.3f;
			this.shopContent.buttonPreviouse.alpha = (this.itemsShopInfo.GetCurrentItemIndex() == 0) ? 0.3f : 1f;
			
			this.buttonEquip.gameObject.SetActive(hasItem);

			if (selectedItemShopConsumable.ItemShopData.GoldPrice == 0)
			{
				this.shopContent.buttonBuyGold.gameObject.SetActive(false);
			}
			else
			{
				this.shopContent.buttonBuyGold.gameObject.SetActive(!hasItem);
			}
			
			if (selectedItemShopConsumable.ItemShopData.MoneyPrice == 0)
			{
				this.shopContent.buttonBuyMoney.gameObject.SetActive(false);
			}
			else
			{
				this.shopContent.buttonBuyMoney.gameObject.SetActive(!hasItem);
			}
			
			if (selectedItemShopConsumable.ItemShopData.GoldPrice > 0 && selectedItemShopConsumable.ItemShopData.MoneyPrice > 0 && !hasItem)
			{
				this.shopContent.labelOr.alpha = 1f;
			}
			else
			{
				this.shopContent.labelOr.alpha = 0f;
			}
			
		}
	
	
		protected override void InternalOnSelectedItem()
		{
			ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;

			this.shopContent.statistic.SetStatValues(selectedItemShopConsumable.ItemShopData);

			this.InternalUpdateUI();
		}
	
		/// <summary>
		/// Reads selectedItemShop first, so a selection must already exist. If an item of that type
		/// is equipped, it scans from the end for the highest-index item that HasConsumable
		/// reports, then selects the next one (or that one, if it is last) and loads its stats. For
		/// example, with 5 items and only index 2 owned, index 3 is selected. With nothing
		/// equipped, it only loads the current selection's stats.
		/// </summary>
		protected override void InternalReset()
		{
			ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;
			ConsumableData currentEquipped = GameLogic.GameInfo.GetCurrentEquipped(selectedItemShopConsumable.ItemShopData.Type);
			
			this.shopContent.statistic.gameObject.SetActive(true);
			
			if (currentEquipped != null)
			{
				for (int i = this.itemsShopInfo.itemsShopList.Count-1;  i >= 0; i--)
				{
					
					ItemShopConsumable itemShop =  this.itemsShopInfo.itemsShopList[i] as ItemShopConsumable;
					
					if (GameLogic.GameInfo.HasConsumable(itemShop.ID.GetHashCode()))
					{
						if (i < this.itemsShopInfo.itemsShopList.Count - 1)
						{
							ItemShopConsumable nextitemShop =  this.itemsShopInfo.itemsShopList[i+1] as ItemShopConsumable;
							this.selectedItemShop = this.itemsShopInfo.itemsShopList[i+1];
							this.shopContent.statistic.SetStatValues(nextitemShop.ItemShopData);
							this.itemsShopInfo.SetCurrentItemIndex(i+1);
						}
						else 
						{
							this.selectedItemShop = this.itemsShopInfo.itemsShopList[i];
							this.shopContent.statistic.SetStatValues(itemShop.ItemShopData);
							this.itemsShopInfo.SetCurrentItemIndex(i);
						}
						break;
					}
					
				}
			}
			else
			{
				this.shopContent.statistic.SetStatValues(selectedItemShopConsumable.ItemShopData);
			}
		}
		
		/// <summary>
		/// True when the item at the current index is owned; this sets the brightness of Next.
		/// </summary>
		protected override bool InternalUnlockCondition()
		{
			ItemShopConsumable selectedItemShopConsumable = this.itemsShopInfo.itemsShopList[this.itemsShopInfo.GetCurrentItemIndex()] as ItemShopConsumable;
			bool unlockCondition = GameLogic.GameInfo.HasConsumable(selectedItemShopConsumable.ItemShopData.ID.GetHashCode());
			return unlockCondition;
		}

		private int GetMoneyPrice()
		{
			ItemShopConsumable selectedItemShopConsumable = this.itemsShopInfo.itemsShopList[this.itemsShopInfo.GetCurrentItemIndex()] as ItemShopConsumable;
			return selectedItemShopConsumable.GetMoneyPrice;
		}

		private int GetGoldPrice()
		{
			ItemShopConsumable selectedItemShopConsumable = this.itemsShopInfo.itemsShopList[this.itemsShopInfo.GetCurrentItemIndex()] as ItemShopConsumable;
			return selectedItemShopConsumable.GetGoldPrice;
		}
		
		protected override int InternalGetMoneyPrice()
		{
			return this.GetMoneyPrice();
		}
		
		protected override int InternalGetGoldPrice()
		{
			return this.GetGoldPrice();
		}
		
		/// <summary>
		/// shopContent is cleared before the base teardown runs, so the base sees it as null.
		/// </summary>
		public override void Dealloc()
		{
			this.shopContent = null;
			base.Dealloc();
		}
		
		
	}	
}

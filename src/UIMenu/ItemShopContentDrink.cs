/*
 * Fills the shared shop panel for drink consumables, which are counted per unit rather than owned
 * once. InternalUpdateUI reads the selected item as ItemShopConsumable and writes prices, the sale
 * ticket, localized texts and the owned count into shopContent. Selection changes and purchases
 * both end by calling it. A purchase adds one unit to the player's consumables before the refresh,
 * so the count label shows the new total. The shipping widgets and the statistics panel are hidden
 * for this content.
 */
using System;
using UnityEngine;
using FootballManagement;

namespace UIMenu
{

    public class ItemShopContentDrink : ItemShopContent
    {
        protected override void InternalUpdateUI()
        {
            this.shopContent.labelItemValue.alpha = 1f;
		
            this.shopContent.statistic.gameObject.SetActive(false);

            // The level is the one-based position in the list. With 3 items and index 2, level is
            // 3 and Count > 3 is false, so Next is dimmed to 0.3; index 0 dims Previous.
            int level = this.itemsShopInfo.GetCurrentItemIndex() + 1;
            this.shopContent.labelItemDesc.text = level.ToString();
            this.shopContent.buttonNext.alpha = this.itemsShopInfo.itemsShopList.Count > level ? 1f : 0.3f;
            this.shopContent.buttonPreviouse.alpha = this.itemsShopInfo.GetCurrentItemIndex() == 0 ? 0.3f : 1f;

            ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;
			
            this.shopContent.buttonBuyMoney.SetLabelText(selectedItemShopConsumable.GetMoneyPrice.ToStringMKVal());
            this.shopContent.buttonBuyGold.SetLabelText(selectedItemShopConsumable.GetGoldPrice.ToStringMKVal());
            
            this.shopContent.salesTicket.SetOldPrice(selectedItemShopConsumable.GetNotSaledMoneyPrice.ToStringMKVal());
            // The ticket shows only when the current money price differs from the undiscounted
            // one, e.g. 800 against 1000.
            this.shopContent.salesTicket.SetActive(selectedItemShopConsumable.GetMoneyPrice != selectedItemShopConsumable.GetNotSaledMoneyPrice);
            
            // Runs after the price texts are set, since the placement uses each label's current
            // size.
            this.shopContent.AdjustSpriteOnLabel(this.shopContent.buttonBuyMoney.GetLabel(), this.shopContent.spriteMoney);
            this.shopContent.AdjustSpriteOnLabel(this.shopContent.buttonBuyGold.GetLabel(), this.shopContent.spriteGold);
            
            int numConsumables = GameLogic.GameInfo.GetNumConsumable(selectedItemShopConsumable.ItemShopData);
            this.shopContent.labelItemValue.text = LanguageLabelManager.Instance().GetText(selectedItemShopConsumable.ItemShopData.ID).Replace("<efficacy>", selectedItemShopConsumable.ItemShopData.Efficacy.ToString());
            this.shopContent.labelCurrentItem.text = LanguageLabelManager.Instance().GetText(selectedItemShopConsumable.ItemShopData.ID + "-name");
            // Overwrites the level number written above; when no drinks are owned, this line is
            // hidden by alpha 0 just below.
            this.shopContent.labelItemDesc.text = LanguageLabelManager.Instance().GetText("DrinksQuantityKey") + numConsumables.ToString();
            this.shopContent.labelLevelItem.text = LanguageLabelManager.Instance().GetText("Level").ToUpper() + " " + level;
            this.shopContent.labelItemDesc.alpha = numConsumables == 0 ? 0f : 1f;
			
            this.UpdateButtonUI(selectedItemShopConsumable);
            
            this.shopContent.HideShipping();
        }


        protected override void InternalUpdateAfterBuy()
        {
            ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;
            // Added before the refresh so that GetNumConsumable already includes the new unit.
            GameLogic.GameInfo.AddConsumable(selectedItemShopConsumable.ItemShopData, 1);
            this.InternalUpdateUI();
        }

        protected override void InternalReset()
        {
        }

        /// <summary>
        /// Visibility follows the item data's base prices, not the sale prices shown on the
        /// buttons. A zero price hides that button, and "or" appears only when both buttons do.
        /// </summary>
        private void UpdateButtonUI(ItemShopConsumable selectedItemShopConsumable)
        {
            bool showGold = selectedItemShopConsumable.ItemShopData.GoldPrice > 0;
            bool showMoney = selectedItemShopConsumable.ItemShopData.MoneyPrice > 0;
        
            this.shopContent.buttonBuyGold.gameObject.SetActive(showGold);
            this.shopContent.labelOr.alpha = (showMoney && showGold) ? 1f : 0f;
            this.shopContent.buttonBuyMoney.gameObject.SetActive(showMoney);
        }

        private int GetMoneyPrice()
        {
            ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;
            return selectedItemShopConsumable.GetMoneyPrice;
        }

        private int GetGoldPrice()
        {
            ItemShopConsumable selectedItemShopConsumable = this.selectedItemShop as ItemShopConsumable;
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

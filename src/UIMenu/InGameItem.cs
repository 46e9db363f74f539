using UnityEngine;
using System.Collections.Generic;

using UIAnimations;
using ABM;
using RL;
using UIMenu;
using System;

namespace UIMenu
{
	/// <summary>
	/// Drink item panel: using an owned consumable, or remembering it when none is left so a buy
	/// can follow.
	/// </summary>
	public class InGameItem : IMenuContent
	{
		/// <summary>
		/// Occurs when on drink pressed.
		/// </summary>
		public static event Action OnDrinkPressed;
		
		/// <summary>
		/// List of player elemets (consumables).
		/// </summary>
		[SerializeField] protected UIConsumableWithCountGrid elems;
		
		/// <summary>
		/// Selected player element.
		/// </summary>
		protected FootballManagement.ConsumableData selectedConsumableData;
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		protected virtual void InternalInit ()
		{
		}
		
		/// <summary>
		/// Check if user can consume current element.
		/// </summary>
		/// <returns>
		/// True if it can.
		/// </returns>
		protected virtual bool InternalCanUseElem()
		{
			return true;
		}
		
		/// <summary>
		/// Adding new things before we open PopUp
		/// </summary>
		protected virtual void InternalActionBeforOpenPopUp ()
		{
			
		}
		
		/// <summary>
		/// Internal OnBuy callback.
		/// </summary>
		protected virtual void InternalOnBuy ()
		{
		}
		
		/// <summary>
		/// Adding new things after close PopUp
		/// </summary>
		protected virtual void InternalOnDiscardCallback ()
		{
			
		}
		
		/// <summary>
		/// Uses the element.
		/// </summary>
		protected virtual void InternalUseElem ()
		{
		}
		
		/// <summary>
		/// Initialize this instance.
		/// </summary>
		protected override void InternalInitialize ()
		{
			this.InternalInit ();
			
		}
		
		/// <summary>
		/// Activate this instance.
		/// </summary>
		protected override void InternalActivate ()
		{
			this.elems.UpdateAllCount ();
			this.gameObject.SetActive (true);
		}
		
		/// <summary>
		/// Deactivate this instance.
		/// </summary>
		protected override void InternalDeactivate ()
		{
			this.gameObject.SetActive (false);
		}
		
		/// <summary>
		/// Called when user pressed an element button.
		/// </summary>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public void OnElemPressed (string id)
		{
			if (this.InternalCanUseElem ())
			{
				// Consumables are identified by the hash code of their id string.
				bool success = GameLogic.GameInfo.UseConsumable (id.GetHashCode ());
				if (success) {
					this.InternalUseElem ();
					this.elems.UpdateCount (id);
					
					if (OnDrinkPressed != null) {
						OnDrinkPressed();
					}
				} else {
					// A failed use keeps the item for OnBuyWithMoneyCallback, which reads it
					// without a null check.
					this.selectedConsumableData = GameLogic.GameInfo.GetConsumable (id.GetHashCode ());
				}
			}
		}
		
		/// <summary>
		/// Called when discard pop up.
		/// </summary>
		private void OnDiscardCallback ()
		{
			UIController.Menu.ShowContentsHidedFromPopUp ();
			this.InternalOnDiscardCallback ();
		}
		
		/// <summary>
		/// Buys the element with money.
		/// </summary>
		private void OnBuyWithMoneyCallback ()
		{
			int neededMoney = this.selectedConsumableData.MoneyPrice;
			// Money is checked before it is removed; exactly one item is added per purchase.
			if (GameLogic.GameInfo.HasMoney (neededMoney)) {
				GameLogic.GameInfo.RemoveMoney (neededMoney);
				GameLogic.GameInfo.AddConsumable (this.selectedConsumableData, 1);
				InternalOnBuy ();
				this.elems.UpdateAllCount ();
			}
			else
			{
				PopupMessageChooseParam param = new PopupMessageChooseParam ();
				param.message = LanguageLabelManager.Instance ().GetText ("NoEnoughtMoney") + " " + LanguageLabelManager.Instance ().GetText ("goToShop");
				param.callBackYes = OpenShop;
				// An empty delegate keeps the No button enabled with nothing to do.
				param.callBackNo = delegate {};
				param.yesEnabled = true;
				param.noEnabled = true;
				UIController.Menu.ShowPopup("PopupContentChooseMenu".GetHashCode (), param);
			}
		}
		
		/// <summary>
		/// Enable all element's buttons.
		/// </summary>
		protected void EnableUI()
		{
			elems.EnableElems();
		}
		
		/// <summary>
		/// Disable all element's buttons.
		/// </summary>
		protected void DisableUI()
		{
			elems.DisableElems();
		}
		
		private void OpenShop()
		{
			UIController.Menu.ShowContentsPushUndoAndHideAll (StaticConf.Game.MenuConfiguratorId.ConfShopGame);
		}
		
		public override void Dealloc ()
		{
			elems = null;
			
			base.Dealloc ();
		}
	}
}

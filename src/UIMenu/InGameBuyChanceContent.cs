/*
 * Offers a last-chance purchase during a match and switches to a bought state once it is used. The
 * owner sets the price, a buy callback and a PlayLastChanceCommand. OnBuyLastChance marks the
 * purchase, calls the callback, runs the command and redraws. Each activation resets the bought
 * state, so the offer is open again the next time the content is shown.
 */
using UnityEngine;

namespace UIMenu
{
	public class InGameBuyChanceContent : IMenuContent
	{
		#region Editor
		[SerializeField]
		private Collider buttonBuyColl;

		[SerializeField]
		private UISprite spriteBuyBackground;
		
		[SerializeField]
        private GameObject onActiveParent;
		
		[SerializeField]
        private GameObject onDeactiveParent;
		
		[SerializeField]
        private UILabel labelPrice;

		[SerializeField]
		private Transform indicatorTransf;
		#endregion
		
		#region props
		public PlayLastChanceCommand PlayLastChanceCommand
		{
			set
			{
				playLastChance = value;
			}
		}
		
		public System.Action OnBuyCallback
		{
			set
			{
				onBuyCallback = value;
			}
		}
		#endregion

		#region Variables
		private PlayLastChanceCommand playLastChance;
		/// <summary>
		/// Drives UpdateUI. False shows the active group with an enabled button; true shows the
		/// inactive group, locks the button and tints it.
		/// </summary>
		private bool hasBought;
		private System.Action onBuyCallback;
		#endregion
		
		public void SetPrice(int price)
		{
			this.labelPrice.text = price.ToString();
		}
		
		#region MenuContent implementation

		protected override void InternalInitialize()
		{
			var lastChanceTutorial = LifeEvents.LifeEventsManager.Instance.GetEventById("EvenTutorialLastChance") as LifeEvents.LastChanceTutorial;
			if (lastChanceTutorial != null)
			{
				var indicator = new LifeEvents.IndicatorInfo(this.indicatorTransf);
				// Registers the price indicator on page 0 of the last-chance tutorial, when that
				// event exists.
				lastChanceTutorial.AddOrReplaceIndicator(indicator, 0);
			}
		}

		protected override void InternalActivate()
		{
			this.gameObject.SetActive(true);
			hasBought = false;
			UpdateUI();
		}
		
		protected override void InternalDeactivate()
		{
			this.gameObject.SetActive(false);
		}
		
		protected override void RegisterMenuContentId()
		{
			if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "InGameBuyChanceContent";
            }
			this.contentId = this.contentIdName.GetHashCode();
		}
		#endregion
		
		#region ProtectedMethods
		private void UpdateUI()
		{
			onActiveParent.SetActive(!hasBought);
			onDeactiveParent.SetActive(hasBought);
			buttonBuyColl.enabled = !hasBought;
			if (hasBought)
			{
				spriteBuyBackground.color = StaticConf.Game.UIColorPreset.buttonLock;
			}
			else
			{
				spriteBuyBackground.color = Color.white;
			}
		}

		/// <summary>
		/// Only the buy collider is turned off; the visuals stay as UpdateUI left them.
		/// </summary>
		public override void DeactivateInteractions()
		{
			buttonBuyColl.enabled = false;
		}
		#endregion

		/// <summary>
		/// Both the callback and the command must be set before this runs, because both are called
		/// directly. The callback fires before the command.
		/// </summary>
		public void OnBuyLastChance()
		{
			hasBought = true;
			onBuyCallback();
			playLastChance.Execute();
			
			UpdateUI();
		}
		
		#region Dealloc
		public override void Dealloc()
		{
			base.Dealloc();
		}
		#endregion
	}
}

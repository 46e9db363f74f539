/*
 * Lets the player refill energy credits with gold, earn credits by sending a Facebook app request,
 * or buy or restore an unlimited-credits in-app product. On activation it subscribes a per-second
 * timer update for the countdown label and starts the restore helper, whose product-ready event
 * enables the purchase buttons and fills in the price. Deactivation drops only the timer
 * subscription. A credits-changed event, registered in InternalInitialize and removed in Dealloc,
 * keeps the refill buttons in step with GameInfo.CanAddCredit. The restore helper is created in
 * InternalInitialDeactivate, so that call must come before InternalActivate.
 */
using UnityEngine;
using SocialLib;
using GameProducts;
using GameLogic;
using FootballManagement;
using static StaticConf.Management;

namespace UIMenu
{
	public class CreditsMenuContent : IMenuContent
	{
		#region Consts
		/// <summary>
		/// JSON array string passed unchanged as the recipient filter of the app request.
		/// </summary>
		private const string appnonusers = "[\"app_non_users\"]";
		#endregion

		#region Game Variables
		/// <summary>
		/// Parallel arrays: ShowInfo indexes spriteButton with every index of colButton, so
		/// spriteButton needs at least as many entries.
		/// </summary>
		[SerializeField]
		private Collider[] colButton;
		
		[SerializeField]
		private UIButton[] spriteButton;

		[SerializeField]
		private UIButton spriteButtonSprite;
		
		[SerializeField]
		private UILabel	labelTime;
		
		[SerializeField]
		private UILabel	labelFull;
		
		[SerializeField]
		private UILabel	labelPrice;

		[SerializeField]
        private Color32 colorPlus;

		[SerializeField]
		private Collider buttonCollider;

		[SerializeField]
		private UIButton spriteButtonRestoreSprite;

		[SerializeField]
		private Collider buttonRestoreCollider;
		
		#endregion

		private InAppRestoreAndroid				inAppRestore;
		/// <summary>
		/// Product id used both to look up the price and to start the purchase.
		/// </summary>
		private string                          iapProductId = "infinitecredits";
		#region MenuContent implementation



		protected override void InternalInitialize()
		{			
			labelFull.text = LanguageLabelManager.Instance().GetText("energy").ToUpper() +" [b]" + LanguageLabelManager.Instance().GetText("CreditsFull").ToUpper();

			Register();
			UpdateUI();
		}

		protected override void InternalUnLoadTexture () {
			AtlasLoader.UnloadContent("CreditsMenuContent");
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("CreditsMenuContent",OnTextureLoadRequestCompleted);
		}

		protected override void InternalInitialDeactivate()
		{
			// The helper reports purchase success and failure through the two callbacks given
			// here.
			inAppRestore = new InAppRestoreAndroid(OnProductPurchase, OnProductFailed);
		}

		protected override void InternalStart()
		{
			this.enabled = true;
		}

		private void RequestedProductReceived(InAppProduct productReceived)
		{
		}

		/// <summary>
		/// Toggles the buy and restore buttons together. Each reference is checked first, so an
		/// unassigned one is skipped.
		/// </summary>
		private void SetInfiniteCredits(bool iOnOff)
		{
			if(buttonCollider != null)
				buttonCollider.enabled = iOnOff;
			
			if(spriteButtonSprite != null)
				spriteButtonSprite.isEnabled = iOnOff;
			
			if(buttonRestoreCollider != null)
				buttonRestoreCollider.enabled = iOnOff;
			
			if(spriteButtonRestoreSprite != null)
				spriteButtonRestoreSprite.isEnabled = iOnOff;
		}


		private void ActivateProduct()
		{
			bool activeProduct              = GameProducts.PurchaseDispatcher.Instance.Products.ContainsProduct(this.iapProductId);
			// The buttons are enabled only when the store lists the product and the main player
			// does not already own the unlimited-credits item. An owner therefore sees them
			// disabled even though the price still loads.
			SetInfiniteCredits (!ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(PlayerItemsIds.InfiniteCredits) && activeProduct);
			if(activeProduct)
			{
				var product = PurchaseDispatcher.Instance.Products[this.iapProductId];
				labelPrice.text = product.Price + " " + product.Currency;
			}
		}
		/// <summary>
		/// Per-second tick from the credits timer. It rewrites labelTime with the remaining time in
		/// minutes, replacing the text ShowInfo set.
		/// </summary>
		private void UpdateUI(float time)
		{
			labelTime.text = LanguageLabelManager.Instance().GetText("TimeToNextCredits") + " " + GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.MINUTES, time);
		}

		protected override void InternalActivate()
		{
			GameTimedComponent gtc = GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CREDITS);
			gtc.RegisterUpdateSecond(UpdateUI);

			// The buttons stay disabled and the price blank until the restore helper raises
			// OnProductReady.
			SetInfiniteCredits (false);
			labelPrice.text = string.Empty;
			inAppRestore.OnProductReady += ActivateProduct;
			inAppRestore.Init ();


			ActivateContents();
			this.gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate ()
		{
			GameTimedComponent gtc = GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CREDITS);
			// Only the timer subscription is undone here. The credits event and the product-ready
			// handler stay attached until Dealloc.
			gtc.UnregisterUpdateSecond(UpdateUI);
			this.gameObject.SetActive(false);
		}

		protected override void RegisterMenuContentId() {
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "CreditsMenuContent";
            }
			this.contentId = this.contentIdName.GetHashCode();
		}
		#endregion
		
		#region LogicMethods
		public void UpdateUI()
		{
			ShowInfo(GameInfo.CanAddCredit());
		}
		
		/// <summary>
		/// When credits can't be added, every refill button is disabled and the label says credits
		/// are full.
		/// </summary>
		private void ShowInfo(bool iOnOff)
		{
			for (int i = 0; i < this.colButton.Length; i++)
			{
				this.colButton[i].enabled = iOnOff;
				this.spriteButton[i].isEnabled = iOnOff;
			}
			labelTime.text = iOnOff ? LanguageLabelManager.Instance().GetText("TimeToNextCredits") : LanguageLabelManager.Instance().GetText("CreditsFull");
        }

		#region Buy
		public void OnButtonBuyPressed()
		{
			this.PlayClick();
			
			// Nothing happens when credits are already full. With enough gold, credits are filled
			// and then 2 gold are taken; without enough gold the shop opens instead.
			if(GameInfo.CanAddCredit())
			{
				if(GameInfo.HasGoldForBuyCredit() == true)
				{			
					//Lock buttons while the animation is happening
					UIController.Menu.DisableUIColliders();
					
					// The stat bar calls OnCreditsAnimationFinished when its credits animation
					// ends, and that callback goes back one menu step.
					var infoBar = UIController.Menu.GetMenuContent<StatBarContent>("StatBarContent".GetHashCode());
					infoBar.animationCreditsFinished = OnCreditsAnimationFinished;
					
					GameInfo.AddAllCredits();
					GameInfo.RemoveGolds(2);
				}
				else
				{
					OpenShop();
				}

			}
		}

		private void OnCreditsAnimationFinished()
		{
			UIController.Menu.UndoContents();
		}
		#endregion

		private void Register()
		{
			ManagementDataManager.GetInstance().MainPlayer.Data.OnCreditsUpdate += OnCreditsUpdate;
		}

		private void UnRegister()
		{
			ManagementDataManager.GetInstance().MainPlayer.Data.OnCreditsUpdate -= OnCreditsUpdate;
		}

		private void OnCreditsUpdate()
		{
			UpdateUI();
		}
		private void OpenShop()
		{
			var menuBG = UIController.Menu.GetMenuContent<MainBackgroundContent>("MainBackgroundMenuContent".GetHashCode());
			var inGameBg = UIController.Menu.GetMenuContent<InGameBackgroundContent>("InGameBackgroundMenuContent".GetHashCode());
			
			// The shop variant depends on which background is active, checking the main menu first
			// and then the in-game one. If neither is active, no shop opens.
			if(menuBG != null && menuBG.IsActive)
			{
				UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShop);
			}
			else if(inGameBg != null && inGameBg.IsActive)
			{
				UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShopGame);
			}

		}
		#endregion
		
		#region Dealloc
		public override void Dealloc()
		{
			colButton = null;
			UnRegister();
			inAppRestore.OnProductReady -= ActivateProduct;
			inAppRestore = null;

			base.Dealloc();
		}
		#endregion
		
		#region PrivateMethods
		private void ActivateContents()
		{
			UpdateUI();
		}

		public void OnButtonGratisCreditsPressed()
		{
			this.PlayClick();

			SocialManager.Instance.Login(OnSocialLogin, SocialNetwork.Facebook);
		}

		private void OnSocialLogin(SocialNetwork iNetwork, SocialLib.CallbackResult iResult, object iInfo)
		{
			switch(iResult)
			{
				case SocialLib.CallbackResult.Logged:
				{
					// The app request is sent only after a successful login; a failed login does
					// nothing.
					SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookAppRequest("Play to ZenmeLor","ZenmeLor",appnonusers,null,OnSocialRequest);
				}	break;
			
				case SocialLib.CallbackResult.NotLogged:
				{
			
				}	break;
			}
		}

		private void OnSocialRequest(SocialNetwork iNetwork, SocialLib.CallbackResult iResult, object iInfo)
		{
			switch(iResult)
			{
				case SocialLib.CallbackResult.RequestCancel:
				{
			
				} break;
				
				case SocialLib.CallbackResult.RequestSent:
				{		
					// A sent request grants 2 credits and closes this menu; a cancelled request
					// changes nothing.
					GameInfo.AddCredits(2);
					UIController.Menu.UndoContents();
				}	break;
			}
		}
		
		public void OnButtonBuyInfiniteCreditsPressed()
		{
			this.PlayClick();

			Debug.Log("Start infinite credits transaction");

		

			// The connecting popup stays open until OnProductPurchase or OnProductFailed removes
			// it by the same content hash.
			UIController.Menu.ShowPopup("PopupContent".GetHashCode(), new PopupMessageParam()
                                        { 
                                            message = LanguageLabelManager.Instance().GetText("Connecting"), 
                                            result = LanguageLabelManager.Instance().GetText("Back"),
                                            atlasName = "MainMenuBarBGAtlas_0",
                                            spriteName = "infinite_solo"
                                        });
			inAppRestore.IAPBuyProduct(this.iapProductId);

		}
		
		
		
		private void OnProductFailed()
		{
			UIController.Menu.RemovePopup("PopupContent".GetHashCode());
			Debug.Log("OnProductFailed");
			// Both outcomes re-enable the buttons only while the player still lacks the item. A
			// completed purchase that grants the item therefore leaves them disabled.
			SetInfiniteCredits (!ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(PlayerItemsIds.InfiniteCredits));
		}
		
		private void OnProductPurchase()
		{
			UIController.Menu.RemovePopup("PopupContent".GetHashCode());
			SetInfiniteCredits (!ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(PlayerItemsIds.InfiniteCredits));
		}
		
		public void OnButtonRestoreAllPressed()
		{
			this.PlayClick();

			Debug.Log("Start restore transaction");

			this.inAppRestore.IAPRestoreProduct();
		}
		#endregion
	}
}

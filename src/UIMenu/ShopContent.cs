/*
 * Holds the shop panel's widgets and routes its button presses to delegates that the item content
 * classes assign. It places price labels beside currency sprites and drives the shipping
 * countdown. UpdateUI switches between the buy and skip-shipping containers; on first display it
 * creates and starts a game timer for the item, and afterwards it resumes the widget from the
 * existing timer. It also loads and unloads the "ShopMenuContent" atlas and initializes its
 * ItemShopManager when the menu content is initialized.
 */
using System;
using UnityEngine;
using FootballManagement;
using GameLogic;

namespace UIMenu
{

	public class ShopContent : IMenuContent
	{
		public UISprite spriteGold; 
		public UISprite spriteMoney;
		
		public UnityEngine.GameObject buttonAlreadyBuy;
		
		public UnityEngine.GameObject buttonBuyContainer;
		public UnityEngine.GameObject ButtonBuySkipShippingContainer;
		
		[SerializeField] private ShippingTimeInfo shipping;
		[SerializeField] private ButtonShop buttonSkipShipping;
		[SerializeField] private UnityEngine.GameObject shippingIcon;
		[SerializeField] private ItemShopManager manager;
		 
		public ButtonShop buttonBuyMoney;
		public ButtonShop buttonBuyGold;

		public UILabel labelOr;
		public UILabelLocalized labelCurrentItem;
		public UILabelLocalized labelItemDesc;
		public UILabelLocalized labelItemValue;
		public UILabelLocalized labelLevelItem;
		
		public SalesTicket salesTicket;

		public StatisticsManager statistic;

		public UnityEngine.GameObject buttonSwitchContainer;
		
		public UISprite buttonNext;
		public UISprite buttonPreviouse;

		public delegate void OnButtonNextPressedDelegate();
		public OnButtonNextPressedDelegate onButtonNextPressed;	

		public delegate void OnButtonPreviousPressedDelegate();
		public OnButtonPreviousPressedDelegate onButtonPreviousPressed;	
		
		public delegate void OnButtonBuyWithGoldPressedDelegate();
		public OnButtonPreviousPressedDelegate onButtonBuyWithGoldPressed;	
		
		public delegate void OnButtonBuyWithMoneyPressedDelegate();
		public OnButtonPreviousPressedDelegate onButtonBuyWithMoneyPressed;	

		public delegate void OnButtonSkipShippingPressedDelegate();
		public OnButtonSkipShippingPressedDelegate onButtonSkipShippingPressed;	
		

		/// <summary>
		/// Gap between a price label and its currency sprite, split half to each side.
		/// </summary>
		private float xPaddingLabel = 20f;


		public ShippingTimeInfo Shipping
		{
			get
			{
				return this.shipping;
			}
		}

		public ButtonShop ButtonSkipShipping
		{
			get
			{
				return this.buttonSkipShipping;
			}
		}

		public UnityEngine.GameObject ShippingIcon
		{
			get
			{
				return this.shippingIcon;
			}
		}
	
		public void HideShipping()
		{
			this.shippingIcon.SetActive(false);
			this.shipping.gameObject.SetActive(false);
		}
	
	
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("ShopMenuContent");
		}
		
		protected override void InternalLoadTexture()
		{
	    	AtlasLoader.LoadContent("ShopMenuContent", OnTextureLoadRequestCompleted);
		}

		protected override void InternalInitialize()
		{
			this.manager.Initialize();
		}

		protected override void InternalActivate()
		{
			this.gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			this.gameObject.SetActive(false);
		}
		
		protected override void InternalInitialDeactivate()
		{
		}

		protected override void RegisterMenuContentId()
		{
			// Falls back to a fixed name when none is set in the inspector; the id is the hash of
			// that name.
			if (this.contentIdName == string.Empty)
				this.contentIdName = "ShopMenuContent";
			this.contentId = this.contentIdName.GetHashCode();
		}
		
		public override void Dealloc()
		{
			this.statistic = null;
			this.buttonSwitchContainer = null;
		}
		
		/// <summary>
		/// Puts the label to the left of the parent's origin and the sprite to the right. With
		/// padding 20, a sprite 40 wide and a label 60 wide, the label goes to x -30 and the sprite
		/// to x 40.
		/// </summary>
		public void AdjustSpriteOnLabel(UILabel label, UISprite sprite)
		{
			label.transform.localPosition = new Vector3(-sprite.localSize.x / 2 - this.xPaddingLabel / 2, label.transform.localPosition.y, label.transform.localPosition.z);
			sprite.gameObject.transform.localPosition = new Vector3(this.xPaddingLabel / 2 + label.localSize.x / 2, sprite.gameObject.transform.localPosition.y, sprite.gameObject.transform.localPosition.z);
		}
		
		/// <summary>
		/// Int32.GetHashCode returns the value itself, so the timer is registered and started under
		/// the same key that UpdateUI later looks up. The timer is not saved. When it finishes it
		/// runs ExecuteTimeFinished on a fresh GameTimedShopItem, while the callback goes to the
		/// shipping widget.
		/// </summary>
		public void ShowShipping(int id, float shippingTime, int skipShippingPrice, Action callback)
		{
			
			GameTimedShopItem gameTimedShopItem = new GameTimedShopItem();
			
			GameTimedComponent.Create(new GameTimerConfig(
				id.GetHashCode(),
				null,
				shippingTime,
				gameTimedShopItem.ExecuteTimeFinished,
				GameTimerComponentsInfo.SAVE_TYPE.NONE 
				));
			
			GameTimerHUB.Instance.StartTimer (id.GetHashCode());
			
			this.shipping.StartShipping(id.GetHashCode(), shippingTime, callback);
			this.buttonSkipShipping.SetLabelText(skipShippingPrice.ToString());
			this.shippingIcon.SetActive(false);
		}
		
		public void UpdateUI(int itemId, bool hasItem, bool inShippingTime, int skipShippingPrice, float shippingTime, Action callback)
		{	
			this.buttonBuyContainer.SetActive(!inShippingTime);
			this.ButtonBuySkipShippingContainer.SetActive(inShippingTime);

			this.shipping.gameObject.SetActive(inShippingTime);
			
			if (inShippingTime)
			{
				// No timer yet means shipping is being shown for the first time; an existing timer
				// is resumed from its CurrentTime, so the countdown continues instead of
				// restarting.
				if (GameTimerHUB.Instance.GetGameTimedComponent(itemId) == null)
				{
					this.ShowShipping(itemId, shippingTime, skipShippingPrice, callback);
				}
				else
				{
					this.shipping.StartShipping(itemId, GameTimerHUB.Instance.GetGameTimedComponent(itemId).CurrentTime, callback);
					this.shippingIcon.SetActive(false);
					this.buttonSkipShipping.SetLabelText(skipShippingPrice.ToString());
				}
			}
			else
			{
				this.shipping.StopShipping(itemId);
			}
			
		}
		
		/// <summary>
		/// The matching delegate must be set before any press, since Invoke on a null delegate
		/// throws NullReferenceException.
		/// </summary>
		public void OnButtonNextPressed()
		{
			this.PlayClick();
			this.onButtonNextPressed.Invoke();
		}
		
		public void OnButtonPreviousPressed()
		{
			this.PlayClick();
			this.onButtonPreviousPressed.Invoke();
		}
	
		/// <summary>
		/// Plays the spend sound before handing off, whatever the handler then does.
		/// </summary>
		public void OnButtonBuyWithGoldPressed()
		{
			GameFXManager.Instance.Play("moneySpend");
		
			this.onButtonBuyWithGoldPressed.Invoke();
		}
		
		public void OnButtonBuyWithMoneyPressed()
		{
			GameFXManager.Instance.Play("moneySpend");
			
			this.onButtonBuyWithMoneyPressed.Invoke();
		}

		public void OnButtonSkipShippingPressed()
		{
			GameFXManager.Instance.Play("moneySpend");
			
			this.onButtonSkipShippingPressed.Invoke();
		}
	}
}

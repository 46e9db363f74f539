/*
 * Shows one shop category as a carousel. Items added through AddItem are parented to a container
 * and recorded in ItemShopInfo, and their atlas names are gathered so the texture load can fetch
 * them and assign each item its atlas. On activation the stamp overlay is configured, discounts
 * are checked, and Reset rebinds the shared ShopContent buttons and shows the first item while
 * parking the rest. Purchases check and spend money or gold, play the stamp, then run the shipping
 * flow; discounts arrive by observing DiscountManager, and subclasses supply prices, unlock rules
 * and UI through the virtual Internal hooks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LifeEvents;
using GameLogic;

namespace UIMenu
{		
	public class ItemShopContent : IMenuContent, IObserver<DiscountManager>
	{
		#region SERIALIZE_FIELD
		[SerializeField]
		protected GameObject itemShopContainer;
		#endregion

		/// <summary>
		/// Keeps items and their game objects in parallel lists in the order added, with a cursor
		/// over them. itemShopSize is counted only by AddItem, so adding to the public lists
		/// directly would let it drift from their counts.
		/// </summary>
		public class ItemShopInfo
		{
			public List<ItemShop> itemsShopList;
			public List<GameObject> itemShopGOList;
			private int currentItemIndex;
			private int itemShopSize;

			public ItemShopInfo()
			{
				itemsShopList = new List<ItemShop>();
				itemShopGOList = new List<GameObject>();
			}

			/// <summary>
			/// With three items, index 1 gives 2 &lt; 3, which is true; index 2 gives 3 &lt; 3,
			/// which is false.
			/// </summary>
			public bool HasNext()
			{
				return currentItemIndex + 1 < itemShopSize;
			}		

			public bool HasPrev()
			{
				return currentItemIndex > 0;
			}

			/// <summary>
			/// Next and previous clamp at the ends, so stepping past the last or first item leaves
			/// the index unchanged. SetCurrentItemIndex does no such check.
			/// </summary>
			public void NextItemShop()
			{
				if (currentItemIndex + 1 < itemShopSize)
					currentItemIndex++;
			}

			public void SetCurrentItemIndex(int index)
			{
				currentItemIndex = index;
			}

			public void PreviousItemShop()
			{
				if (currentItemIndex - 1 >= 0)
					currentItemIndex--;
			}

			public int GetCurrentItemIndex()
			{
				return currentItemIndex;
			}

			public void AddItem(GameObject itemGO, ItemShop item)
			{
				itemShopGOList.Add(itemGO);
				itemsShopList.Add(item);
				itemShopSize++;
			}

			~ItemShopInfo()
			{
				itemsShopList.Clear();
				itemsShopList = null;
				itemShopGOList.Clear();
				itemShopGOList = null;
			}
		}

		public ShopContent shopContent;
		protected ItemShopInfo itemsShopInfo;
		protected ItemShop selectedItemShop;
		protected Vector3 itemIdlePosition;

		private AtlasConfigurator atlasConfShopManager;

		private List<string> itemsShopAtlasList;
		private string categoryId = string.Empty;

		private IDisposable dispose = null;
		private bool isBuyAnimationPlay = false;

		/// <summary>
		/// The base versions of these hooks do nothing, allow unlocking and return -1 as a price;
		/// subclasses override them.
		/// </summary>
		protected virtual void InternalInit() {}
		protected virtual void InternalUpdateAfterBuy() {}
		protected virtual void InternalUpdateUI() {}
		protected virtual void InternalReset() {}
		protected virtual void InternalAddItem(ItemShop itemShop) {}
		protected virtual void InternalOnCollisioneEnter(ItemShop item) {}
		protected virtual void InternalOnSelectedItem() {}
		protected virtual bool InternalUnlockCondition() { return true; }
		protected virtual int InternalGetMoneyPrice() { return -1; }
		protected virtual int InternalGetGoldPrice() { return -1; }

		/// <summary>
		/// Textures load only when AddItem has gathered at least one item atlas.
		/// </summary>
		protected override bool InternalLoadTextureCondition()
		{ 
			return itemsShopAtlasList.Count > 0;			
		}

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent(contentIdName);
			AtlasLoader.Unload(itemsShopAtlasList.ToArray());
		}
		
		/// <summary>
		/// The load runs in two stages: the content's own atlases by contentIdName first, then the
		/// gathered item atlases, and only then OnTextureCompleted.
		/// </summary>
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent(contentIdName, OnConfiguredByInspectorTextureLoadRequestCompleted);
		}

		private void OnConfiguredByInspectorTextureLoadRequestCompleted()
		{
			AtlasLoader.Load(OnTextureCompleted, itemsShopAtlasList.ToArray());
		}

		/// <summary>
		/// Items receive their atlases only after both loads finish. The base is told the load is
		/// complete last, once every item has its atlas.
		/// </summary>
		private void OnTextureCompleted()
		{
			if (atlasConfShopManager != null)
				atlasConfShopManager.SetAtlasTextureLoaded(itemsShopAtlasList.ToArray());

			SetUpSpritesAtlas();
			OnTextureLoadRequestCompleted();
		}

		private void SetUpSpritesAtlas()
		{
			for (int index = 0; index < itemsShopInfo.itemsShopList.Count; index++)
			{
				string atlasName = itemsShopInfo.itemsShopList[index].GetAltasName();
				UIAtlas atlas = UIAtlasComponent.Instance.GetAtlas(atlasName);
				itemsShopInfo.itemsShopList[index].SetUpAtlas(atlas);
			}
		}

		protected override void InternalInitialize()
		{
			itemsShopInfo = new ItemShopInfo();
			itemsShopAtlasList = new List<string>();
			// This point is far from the origin, where the selected item sits, and every other
			// item is parked here.
			itemIdlePosition = new Vector3(10000, 10000, 0);
		}

		protected override void InternalStart()
		{
			InternalInit();
		}

		protected override void InternalActivate()
		{
			// The stamp overlay is shared, so its colour and text are set on each activation
			// before any purchase can show it.
			StampContent stampContent = UIController.Menu.GetMenuContent<StampContent>("StampContent".GetHashCode());
			stampContent.SetColor(StaticConf.Game.UIColorPreset.stampGoldColor);
			stampContent.SetDescText(LanguageLabelManager.Instance().GetText("StampBoughtKey").ToUpper());

			gameObject.SetActive(true);

			CheckDiscount();
			Reset();
		}
				
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Left empty because SetInfo sets the content id from the shop content id.
		/// </summary>
		protected override void RegisterMenuContentId()
		{
		}
		
		/// <summary>
		/// Must run before activation, since Reset uses shopContent. contentId is the hash of
		/// shopContentId, and GetContentIdFromItemId returns it.
		/// </summary>
		public void SetInfo(string labelItemName, string shopContentId, AtlasConfigurator atlasConfMan, string categoryType)
		{
			contentIdName = shopContentId;
			contentId = shopContentId.GetHashCode();
			atlasConfShopManager = atlasConfMan;
			shopContent = UIController.Menu.GetMenuContent<ShopContent>("ShopMenuContent".GetHashCode());
			shopContent.labelCurrentItem.text = labelItemName.ToUpper();
			categoryId = categoryType;
		}

		public void AddItem(GameObject go, ItemShop itemShop)
		{
            // NOTE: units must be in scale 1:1 with the parent
            // ( 1:100 units for parent don't guarantee this, but 1:100
            // for the shop items is okay and add a necessary exception)
			go.transform.parent = itemShopContainer.transform;
			// The local position set next overrides this one, so the item ends at the container's
			// origin at unit scale.
			go.transform.position = Vector3.zero;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			
			itemsShopInfo.AddItem(go, itemShop);

			string itemAtlas = itemShop.GetAltasName();

			// Atlas names are deduplicated: three items sharing one atlas add a single entry, so
			// that atlas loads and unloads once.
			if (!itemsShopAtlasList.Contains(itemAtlas))
			{
				itemsShopAtlasList.Add(itemAtlas);
			}

			InternalAddItem(itemShop);
			// Applies the current discount to the list, which now includes the new item.
			OnDiscount(DiscountManager.GetInstance());
		}

		private void Reset()
		{
			// ShopContent is fetched from the menu and its buttons are reassigned on every
			// activation, so this content answers them while shown.
			shopContent.onButtonNextPressed = OnNext;
			shopContent.onButtonPreviousPressed = OnPrevious;
			shopContent.onButtonBuyWithGoldPressed = OnBuyWithGold;
			shopContent.onButtonBuyWithMoneyPressed = OnBuyWithMoney;
			shopContent.onButtonSkipShippingPressed = OnBuySkipShipping;

			// With no items, selection and InternalReset are skipped, and selectedItemShop keeps
			// its previous value.
			if (itemsShopInfo.itemsShopList.Count > 0)
			{
				selectedItemShop = itemsShopInfo.itemsShopList[0];
				itemsShopInfo.SetCurrentItemIndex(0);
				InternalReset();
			}

			RepositionItems();
			shopContent.labelItemValue.alpha = 0.0f;
			shopContent.labelItemDesc.alpha = 0.0f;
			shopContent.labelOr.alpha = 1.0f;
			InternalUpdateUI();
		}

		#region BUTTON_CALLBACK
		public void OnBuyWithMoney()
		{
			PlayClick();
			int price = InternalGetMoneyPrice();
			// ShowShipping runs as the stamp's finish callback, after the money is spent.
			OnBuyWithMoneyCallback(price, ShowShipping);
		}

		public void OnBuySkipShipping()
		{
			PlayClick();
			// Skipping pays the item's SkipShippingPrice in gold and ends with RemoveShipping
			// instead of the shipping prompt.
			OnBuyWithGoldCallback(selectedItemShop.SkipShippingPrice, RemoveShipping);
		}	

		public void OnBuyWithGold()
		{					
			PlayClick();
			int price = InternalGetGoldPrice();
			OnBuyWithGoldCallback(price, ShowShipping);
		}	
		#endregion

		private void RepositionItems()
		{
			for (int index = 0; index < itemsShopInfo.itemShopGOList.Count; index++)
			{
				itemsShopInfo.itemShopGOList[index].transform.localPosition = itemIdlePosition;
			}
			
			if (selectedItemShop != null)
				selectedItemShop.transform.localPosition = Vector3.zero;
		}

		protected void OnCancelPressed()
		{
			PlayClick();
			UIController.Menu.ShowContentsHidedFromPopUp();
		}	

		protected void RemoveShipping()
		{
			// The timer is keyed by the hash of the item ID, the same key passed to the player
			// data and to shopContent.ShowShipping.
			if (GameTimerHUB.Instance.IsTimerRunning(selectedItemShop.ID.GetHashCode()))
			{
				GameTimerHUB.Instance.StopTimer(selectedItemShop.ID.GetHashCode());
				GameTimerHUB.Instance.UnSubscribe(selectedItemShop.ID.GetHashCode());
			}

			// Clearing the flag re-enables the purchases that the stamp animation blocked.
			isBuyAnimationPlay = false;
			InternalUpdateAfterBuy();
		}

		private void ShowShipping()
		{
			isBuyAnimationPlay = false;
			// Items with a shipping time are added to the player's data with that time, and a
			// prompt offers to pay to skip the wait. Items without one finish the purchase at
			// once.
			if (selectedItemShop.ShippingTime > 0 )
			{
				FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.AddItem(selectedItemShop.ID.GetHashCode(), 1, selectedItemShop.ShippingTime);
					
				string continuePopUpText = LanguageLabelManager.Instance().GetText("ShippingMessageKey");
				continuePopUpText = continuePopUpText.Replace("<gold>", selectedItemShop.SkipShippingPrice.ToString());
				
				// Yes pays again in gold through OnBuySkipShipping, and No leaves the item waiting
				// via WaitShipping.
				UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), new PopupMessageChooseParam() { 
						message = continuePopUpText,
						iconName = "character_shopowner",
						labelName = LanguageLabelManager.Instance().GetText("character_shopowner"),
						callBackYes = OnBuySkipShipping,
						callBackNo = WaitShipping,
						noEnabled = true,
						yesEnabled = true,
						yesLabel = LanguageLabelManager.Instance().GetText("SkipShippingKey"),
						noLabel = LanguageLabelManager.Instance().GetText("WaitShippingKey")}
						);
			}
			else
			{
				InternalUpdateAfterBuy();
			}
		}

		private void WaitShipping()
		{
			// The shop content shows the countdown and calls RemoveShipping when it ends.
			shopContent.ShowShipping (selectedItemShop.ID.GetHashCode(), selectedItemShop.ShippingTime, selectedItemShop.SkipShippingPrice, RemoveShipping);	
			InternalUpdateUI();
		}

		protected virtual void OnBuyWithMoneyCallback(int moneyPrice, Action callback)
		{
			// isBuyAnimationPlay blocks a new purchase while the stamp plays, and only
			// ShowShipping or RemoveShipping clear it. Currency is removed before the animation,
			// so the callback always follows payment.
			if (!isBuyAnimationPlay)
			{
				if (GameInfo.HasMoney(moneyPrice))
				{
					GameInfo.RemoveMoney(moneyPrice);
					RemoveDiscount();
					StampAnimation(callback);
				}
				else
				{
					// When funds are short, Yes opens the shop and No gets an empty handler.
					UIController.Menu.ShowPopup("PopupContentChooseMenu".GetHashCode(), new PopupMessageChooseParam() { 
						message = LanguageLabelManager.Instance().GetText("NoEnoughtMoney") + " " + LanguageLabelManager.Instance().GetText("goToShop"),
						callBackYes = OpenShop,
						yesEnabled = true,
						noEnabled = true,
						callBackNo =  delegate() {}
					});
				}
			}
		}

		protected virtual void OnBuyWithGoldCallback(int goldPrice, Action callback)
		{
			if (!isBuyAnimationPlay)
			{
				if (GameInfo.HasGold(goldPrice))
				{
					GameInfo.RemoveGolds(goldPrice);
					RemoveDiscount();
					StampAnimation(callback);
				}
				else
				{
					UIController.Menu.ShowPopup("PopupContentChooseMenu".GetHashCode(), new PopupMessageChooseParam() { 
						message = LanguageLabelManager.Instance().GetText("NoEnoughtGold") + " " + LanguageLabelManager.Instance().GetText("goToShop"),
						callBackYes = OpenShop,
						yesEnabled = true,
						noEnabled = true,
						callBackNo = delegate() {	}
					});
				}
			}
		}

		private void StampAnimation(Action callback)
		{
			// The flag is set before the stamp shows, and OnFinished receives the purchase
			// callback, so the next step waits for the animation.
			isBuyAnimationPlay = true;
			StampContent stampContent = UIController.Menu.GetMenuContent<StampContent>("StampContent".GetHashCode());
			stampContent.OnFinished = callback;
			UIController.Menu.ShowContents("StampContent".GetHashCode());
		}

		protected virtual void OnNext()
		{
			// Moving forward needs both the subclass unlock condition and intro tutorial storyline
			// progress at 3; going back has no such gate.
			Dictionary<string, int> conditions = new Dictionary<string, int > ();
			conditions.Add("storyline_tutorial_intro",3);
			bool conditionsForEvent = LifeEvents.LifeEventsCheck.CheckStorylineProgressAt (conditions);

			if (InternalUnlockCondition() && conditionsForEvent)
			{
				PlayClick();
				int currentIndex = itemsShopInfo.GetCurrentItemIndex();			
				itemsShopInfo.NextItemShop();
				int nextIndex = itemsShopInfo.GetCurrentItemIndex();
				RepositionItem(currentIndex, nextIndex);
				InternalOnSelectedItem();
			}
		}

		protected virtual void OnPrevious()
		{
				PlayClick();
				int currentIndex = itemsShopInfo.GetCurrentItemIndex();
				itemsShopInfo.PreviousItemShop();
				int nextIndex = itemsShopInfo.GetCurrentItemIndex();
				RepositionItem(currentIndex, nextIndex);		
				InternalOnSelectedItem();
		}		
		
		/// <summary>
		/// At the last item NextItemShop keeps the index, so old equals new and nothing moves. The
		/// selection is reassigned either way.
		/// </summary>
		private void RepositionItem(int oldIndex, int nextIndex)
		{
			if (oldIndex != nextIndex)
			{
				var trans = itemsShopInfo.itemShopGOList[oldIndex].transform;
				trans.localPosition = itemIdlePosition;		
				itemsShopInfo.itemShopGOList[nextIndex].transform.localPosition = Vector3.zero;
			}
			
			selectedItemShop = itemsShopInfo.itemsShopList[nextIndex];
		}

		#region BUTTON_CALLBACK
		protected void OpenShop()
		{
			// The shop configuration opened depends on whether the state machine is in the game
			// menu state.
			if(FSM.Instance.CurrentStateHash == "game_menu".GetHashCode())
				UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShop);
			else
				UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShopGame);
		}
		#endregion

		/// <summary>
		/// Returns this content's id if any of its items' ID hashes is in listId, and -1 otherwise.
		/// </summary>
		public int GetContentIdFromItemId(List<int> listId)
		{
			for (int i = 0; i < itemsShopInfo.itemsShopList.Count; i++)
			{
				ItemShop itemShop = itemsShopInfo.itemsShopList[i];
				
				if(listId.Contains(itemShop.ID.GetHashCode()))
					return contentId;
			}

			return -1;
		}

		private void RemoveDiscount()
		{
			selectedItemShop.HideDiscount();
		}

		protected virtual void CheckDiscount()
		{
			for (int i = 0; i < itemsShopInfo.itemsShopList.Count; i++)
			{
				ItemShop itemShop = itemsShopInfo.itemsShopList[i];

				if (itemShop.CheckDiscountAvailability())
				{
					itemShop.ShowDiscount();
				}
				else
				{
					itemShop.HideDiscount();
				}
			}
		}

		#region IObserver<DiscountManager> Members

		/// <summary>
		/// This observer callback differs from the parameterless OnNext button handler by its
		/// signature.
		/// </summary>
		public void OnNext(DiscountManager discount)
		{
			OnDiscount(discount);
		}

		public void OnCompleted()
		{
		}

		public void OnError(Exception error)
		{
		}

		protected virtual void OnDiscount(DiscountManager discount)
		{
			string itemCategoryID = discount.discountInfo.itemCategoryID;
			string itemID = discount.discountInfo.itemID;
			float money = discount.discountInfo.moneyDiscount;
			float gold = discount.discountInfo.goldDiscount;

			// A discount for this category sets money and gold discounts on the item whose ID
			// matches and leaves the others as they are. A discount for any other category hides
			// the discounts on every item.
			if (itemCategoryID == categoryId)
			{
				for (int i = 0; i < itemsShopInfo.itemsShopList.Count; i++)
				{
					ItemShop itemShop = itemsShopInfo.itemsShopList[i];

					if (itemShop.ID == itemID)
					{
						itemShop.SetMoneyDiscount(money);
						itemShop.SetGoldDiscount(gold);
					}
				}
			}
			else
			{
				for (int i = 0; i < itemsShopInfo.itemsShopList.Count; i++)
				{
					ItemShop itemShop = itemsShopInfo.itemsShopList[i];
					itemShop.HideDiscount();
				}
			}
		}

		#endregion
		public void SubscribeToDiscount(DiscountManager discountManager)
		{
			// The token is kept so that Dealloc can dispose it and stop notifications.
			dispose = discountManager.Subscribe(this);
		}

		public override void Dealloc()
		{
			if(dispose != null)
				dispose.Dispose();
			
			itemsShopAtlasList = null;
			itemsShopInfo = null;

			if(itemsShopAtlasList != null)
				itemsShopAtlasList.Clear();

			itemsShopAtlasList = null;
			
			atlasConfShopManager = null;
			selectedItemShop = null;
			
			base.Dealloc();
		}
	}
}

/*
 * Singleton that offers a half-price money discount on a shop item the player cannot afford even
 * at half price. A static countdown drops by one on each of the main player's completed matches
 * and is re-rolled when it goes below zero. While it is at zero or below, CanGenerateDiscount
 * rebuilds the eligible categories, and GenerateDiscount picks one weighted category, fills
 * discountInfo from that category's first unowned item and notifies subscribers. Initialize hooks
 * the events and loads unowned items, and the countdown persists through PlayerPrefs.
 */
using FootballManagement;
using GameLogic;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DiscountManager : IObservable<DiscountManager>, SmLoader, SmSaver, LoaderAndSaver
{
	/// <summary>
	/// Result of the last GenerateDiscount, read by observers through the public discountInfo
	/// field.
	/// </summary>
	public struct DiscountInfo
	{
		public string itemCategoryID;
		public string itemID;
		public string discountItemKey;
		public string itemContentId;

		public float moneyDiscount;
		public float goldDiscount;
	}

    /// <summary>
    /// Wraps one shop item with its category; prices come live from whichever data object was
    /// given, otherwise from the stored numbers.
    /// </summary>
    public class ItemInfo
    {
        string itemCategoryID;
        string discountItemKey;
        string itemID;
		string itemContentId;
        int moneyPrice;
        int goldPrice;

        private readonly string discountKey = "discount";

        private PlayerItemData playerItemData;
        private ConsumableData consumableData;

        public ItemInfo(string itemcat, PlayerItemData pd, string itemContentId)
        {
            itemCategoryID = itemcat;
            // Category "Medikit" gives the key "discountMedikit".
            discountItemKey = discountKey + itemCategoryID;
            itemID = pd.ID;
            playerItemData = pd;
			this.itemContentId = itemContentId;
        }

		public ItemInfo(string itemcat, ConsumableData cd, string itemContentId)
        {
            itemCategoryID = itemcat;
			itemID = cd.ID;
            discountItemKey = discountKey + itemCategoryID;
            consumableData = cd;
			this.itemContentId = itemContentId;
        }

		/// <summary>
		/// This constructor leaves itemID null.
		/// </summary>
		public ItemInfo(string itemcat, string itemContentId, int moneyPrice, int goldPrice)
        {
            itemCategoryID = itemcat;
            discountItemKey = discountKey + itemCategoryID;
            this.moneyPrice = moneyPrice;
            this.goldPrice = goldPrice;
			this.itemContentId = itemContentId;
        }

        public string GetCategoryID()
        {
            return itemCategoryID;
        }

        public string GetDiscountItemKey()
        {
            return discountItemKey;
        }

        public string GetItemID()
        {
            return itemID;
        }

		public string GetItemContentId()
		{
			return itemContentId;
		}

        /// <summary>
        /// Player item data wins over consumable data, which wins over the stored price.
        /// </summary>
        public int GetMoney()
        {
            if (playerItemData != null)
                return playerItemData.MoneyPrice;
            else if (consumableData != null)
                return consumableData.MoneyPrice;
            else
                return moneyPrice;
        }

        public int GetGold()
        {
            if (playerItemData != null)
                return playerItemData.GoldPrice;
            else if (consumableData != null)
                return consumableData.GoldPrice;
            else
                return goldPrice;
        }
    }

    /// <summary>
    /// Removes its observer from the shared list on Dispose; the Contains check makes a repeated
    /// Dispose do nothing.
    /// </summary>
    private class Unsubscriber : IDisposable
    {
        private List<IObserver<DiscountManager>> _observers;
        private IObserver<DiscountManager> _observer;
        public Unsubscriber(List<IObserver<DiscountManager>> observers, IObserver<DiscountManager> observer)
        {
            this._observers = observers;
            this._observer = observer;
        }
        public void Dispose()
        {
            if (_observer != null && _observers.Contains(_observer))
                _observers.Remove(_observer);
        }
    }

    /// <summary>
    /// Serves both as the price multiplier in FilteredItems and as the moneyDiscount value stored
    /// in DiscountInfo.
    /// </summary>
    const float discountVal = 0.5f;
    /// <summary>
    /// Category IDs that passed the last FilteredItems; FindItem reads this list.
    /// </summary>
    private List<string> filteredItemsCategoty;
    public DiscountInfo discountInfo;
    private List<IObserver<DiscountManager>> observers;
    private Dictionary<string, List<ItemInfo>> items;

    private DiscountItemsProbability itemProbability;
    /// <summary>
    /// Static, so the countdown is shared across instances and is what DoLoad and DoSave persist.
    /// </summary>
    private static int matchCounter;

    private bool isInitialize;

    /// <summary>
    /// Random.Range on integers excludes the upper bound, so the countdown starts at 7 to 14.
    /// </summary>
    private readonly int minMatchOffer = 7;
    private readonly int maxMatchOffer = 15;
    

    private DiscountManager()
    {
        items = new Dictionary<string, List<ItemInfo>>();
        observers = new List<IObserver<DiscountManager>>();
        itemProbability = new DiscountItemsProbability();
        filteredItemsCategoty = new List<string>();
    }

    static DiscountManager discountManager = null;

    /// <summary>
    /// A new main player has its own match event and its own owned items, so the handler hooks that
    /// event, re-rolls the countdown and reloads the items.
    /// </summary>
    void HandleOnMainPlayerChange()
    {
        ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
        ResetMatchCounter();
        LoadingItems();
    }

    /// <summary>
    /// Example: counter 1, then a match makes it 0 and discounts become possible; the next match
    /// makes it -1 and it is re-rolled to 7–14.
    /// </summary>
    void HandleOnCompletedMatch(MatchSimulationType simulationType, Match match)
    {    
        matchCounter--;
        if (matchCounter == -1)
        {
            ResetMatchCounter();
        } 
    }

    public static DiscountManager GetInstance()
    {
        if (discountManager == null)
            discountManager = new DiscountManager();
        return discountManager;
    }

    private void NotifyObservers()
    {
        for (int i = 0; i < observers.Count; ++i)
            observers[i].OnNext(this);
    }

    public IDisposable Subscribe(IObserver<DiscountManager> observer)
    {
        observers.Add(observer);
        return new Unsubscriber(observers, observer);
    }

    /// <summary>
    /// Overwrites every field of the target; goldDiscount is always 0 here.
    /// </summary>
    private void GetDiscount(ref DiscountInfo discount, ItemInfo itemInfo)
    {  
        discount.itemCategoryID = itemInfo.GetCategoryID();
        discount.itemID = itemInfo.GetItemID();
		discount.itemContentId = itemInfo.GetItemContentId();

        discount.moneyDiscount = discountVal;
        discount.discountItemKey = itemInfo.GetDiscountItemKey();
        discount.goldDiscount = 0f;
            
    }

    /// <summary>
    /// Refreshes filteredItemsCategoty as a side effect, so it must be called and return true
    /// before GenerateDiscount.
    /// </summary>
    public bool CanGenerateDiscount()
    {
        if (matchCounter > 0)
            return false;

        FilteredItems();
        return filteredItemsCategoty.Count > 0;
    }

	public void GenerateDiscount()
    {
        ItemInfo item = FindItem();
        GetDiscount(ref discountInfo, item);
        NotifyObservers();
    }

	public void ResetMatchCounter()
    {
		matchCounter = UnityEngine.Random.Range(minMatchOffer, maxMatchOffer);
    }

    /// <summary>
    /// GetItem only returns categories from the filtered list, and each of those is a key in items,
    /// so the lookup holds after a true CanGenerateDiscount. Index 0 takes the first unowned item
    /// of the category.
    /// </summary>
    ItemInfo FindItem()
    {
        string itemSelected = itemProbability.GetItem(filteredItemsCategoty); // Obtenemos que item toca 
        List<ItemInfo> itemsFiltered = items[itemSelected]; // obtenemos la lista de los items que son del mismo tipo.
        int index = 0;
        return itemsFiltered[index];
    }

    /// <summary>
    /// Judges each category by its first item's money price. Example: price 301 gives (int)150.5 =
    /// 150, and a player with 100 money makes that category eligible if it has a weight.
    /// </summary>
    void FilteredItems()
    {   
        filteredItemsCategoty.Clear();
        int playerMoney = GameInfo.GetMoney();
       
        foreach (List<ItemInfo> itemsList in items.Values)
        {
            ItemInfo itemInfo = itemsList[0];
            float itemPrice = itemInfo.GetMoney();
            int discountedPrice = (int)(itemPrice * discountVal);
            string categoryID = itemInfo.GetCategoryID();
            if (playerMoney < discountedPrice && itemProbability.HasItemToDiscount(categoryID))
                filteredItemsCategoty.Add(itemInfo.GetCategoryID());
        }
    }

    /// <summary>
    /// Does nothing until a main player exists; otherwise it rebuilds items from scratch from the
    /// shop category data.
    /// </summary>
    void LoadingItems()
    {
        if (ManagementDataManager.GetInstance().MainPlayer != null)
        {
            items.Clear();
            ItemsShopCategoryInfo categoriesInfo = new ItemsShopCategoryInfo();
            categoriesInfo.Load();
            int count = categoriesInfo.itemsCategoryInfo.Count;
            for (int i = 0; i < count; ++i)
                SetInfo(categoriesInfo, i);

        }
    }

    /// <summary>
    /// Enum.Parse throws on a name that does not match the enum; consumable categories are loaded
    /// only when their type is equippable.
    /// </summary>
    void SetInfo(ItemsShopCategoryInfo catInfo, int index)
    {
        PlayerItemType itemType = (PlayerItemType)Enum.Parse(typeof(PlayerItemType), catInfo.itemsCategoryInfo[index].categoryType);

        if (itemType == PlayerItemType.Consumable)
        {
            ConsumableType ctype = (ConsumableType)Enum.Parse(typeof(ConsumableType),
                                                                            catInfo.itemsCategoryInfo[index].itemType);
			if (ConsumablesUtils.ConsumableTypeIsEquippable(ctype))
            {
                List<ConsumableData> consumablesList = ManagementDataManager.GetInstance().GetConsumablesByType(ctype);
                InitializeItemShopConsumable(catInfo, consumablesList, index);
            }
        }
        else if (itemType == PlayerItemType.Item)
        {
            List<PlayerItemData> itemList = ManagementDataManager.GetInstance().GetPlayerItemsByType((ItemType)
                                      Enum.Parse(typeof(ItemType), catInfo.itemsCategoryInfo[index].itemType));
            InitializePlayerShopItem(catInfo, itemList, index);
        }
    }

    void InitializeItemShopConsumable(ItemsShopCategoryInfo catInfo, List<ConsumableData> consumablesList, int index)
    {
        if (consumablesList.Count > 0)
        {
            List<ItemInfo> itemList = new List<ItemInfo>();
            string categoryID = string.Empty;
            for (int i = 0; i < consumablesList.Count; i++)
            {
                // Ownership is looked up by the hash code of the item's ID string.
                bool hasConsumable = GameInfo.HasConsumable(consumablesList[i].ID.GetHashCode());
                categoryID = catInfo.itemsCategoryInfo[index].itemType;
                if (!hasConsumable)
                    itemList.Add(new ItemInfo(catInfo.itemsCategoryInfo[index].itemType, consumablesList[i],
                                                            catInfo.itemsCategoryInfo[index].itemShopContentId));
            }
            // A category whose items are all owned gets no entry, so FilteredItems never sees an
            // empty list; a later category with the same item type replaces an earlier one.
            if (itemList.Count > 0)
                items[categoryID] = itemList;
        }
    }

    void InitializePlayerShopItem(ItemsShopCategoryInfo catInfo, List<PlayerItemData> itemPlayerItemList, int index)
    {
        if (itemPlayerItemList.Count > 0)
        {
            List<ItemInfo> itemList = new List<ItemInfo>();
            string categoryID = string.Empty;
            for (int i = 0; i < itemPlayerItemList.Count; i++)
            {
                // Ownership is looked up by the hash code of the item's ID string, as for
                // consumables.
                bool hasItem = GameInfo.HasItem(itemPlayerItemList[i].ID.GetHashCode());
                categoryID = catInfo.itemsCategoryInfo[index].itemType;
                if (!hasItem)
                    itemList.Add(new ItemInfo(catInfo.itemsCategoryInfo[index].itemType, itemPlayerItemList[i],
                                                catInfo.itemsCategoryInfo[index].itemShopContentId));
            }
            if (itemList.Count > 0)
                items[categoryID] = itemList;
        }
    }

	/// <summary>
	/// The flag makes later calls do nothing, so the event handlers are added only once.
	/// </summary>
	public void Initialize()
    {
        if (!isInitialize)
        {
            isInitialize = true;
            Register();
            LoadingItems();
        }
    }

    /// <summary>
    /// With no main player yet, only the change event is hooked; HandleOnMainPlayerChange adds the
    /// match hook later.
    /// </summary>
    void Register()
    {
        if (ManagementDataManager.GetInstance().MainPlayer != null)
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
        ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
    }

    /// <summary>
    /// With no saved value the countdown is rolled the same way as ResetMatchCounter.
    /// </summary>
    public void DoLoad()
    {
        if (!PlayerPrefs.HasKey("saveMatchRemain"))
            matchCounter = UnityEngine.Random.Range(minMatchOffer, maxMatchOffer);
        else
            matchCounter = PlayerPrefs.GetInt("saveMatchRemain");
    }

    public void DoSave(string s)
    {
        PlayerPrefs.SetInt("saveMatchRemain", matchCounter);
    }

    ~DiscountManager()
    {
        observers.Clear();
        discountManager = null;
        filteredItemsCategoty.Clear();
        filteredItemsCategoty = null;
    }
}

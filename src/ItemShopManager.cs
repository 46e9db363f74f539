/*
 * Builds the item shop screen from the category config. Initialize loads ItemsShopCategoryInfo
 * and, for each category in order, IntializeItemShopContent instantiates a content panel under
 * parentGO and fills it with one entry per item of that category's type. Categories for which it
 * returns ERROR get no navigation bar entry. The navigation bar receives all entries at once and
 * is initialized afterwards. shopContentsList keeps every panel built, so OnDestroy can Dealloc
 * them after DeInit stops running purchase timers.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemShopManager : MonoBehaviour
{
	#region prefabs to change
	[SerializeField] private NavigationBar navigationBarCategory;
	[SerializeField] private AtlasConfigurator atlasConf;
	[SerializeField] private GameObject parentGO;

	public GameObject itemShopContentStatPrefab;
	public GameObject itemShopContentPlayerItemPrefab;
	public GameObject itemShopContentDrinkPrefab;
	public GameObject itemShopConsumablePrefab;
	public GameObject itemShopPlayerItemPrefab;
	public GameObject itemShopConsumableDrinkPrefab;

	#endregion
	
	#region Managed by FTE
	/// <summary>
	/// Panels instantiated by Initialize, in creation order; recreated on each Initialize and
	/// walked by OnDestroy to call Dealloc.
	/// </summary>
	private List<UIMenu.ItemShopContent> shopContentsList;
	#endregion
	
	/// <summary>
	/// Outcome of building one category's panel; ERROR keeps the category out of the navigation
	/// bar.
	/// </summary>
	private enum SHOP_STATUS
	{
		COMPLETE = 0,
		ERROR = 1
	}
	
	/// <summary>
	/// Work happens only in Initialize and OnDestroy, so the component is disabled at start.
	/// </summary>
	private void Start ()
	{
		this.enabled = false;
	}

	/// <summary>
	/// The same index i is passed to both helpers, so a panel and its nav entry come from the same
	/// config record. Example: with four categories where the second is the ticket drinks category,
	/// entries 0, 2 and 3 reach the bar in that order.
	/// </summary>
	public void Initialize()
	{	
		shopContentsList = new List<UIMenu.ItemShopContent>();
		
		ItemsShopCategoryInfo serializeData = new ItemsShopCategoryInfo();
		serializeData.Load();
		
		int nCategorieNum = serializeData.itemsCategoryInfo.Count;		
		
		List<NavigationBar.NavBarElemInfo> categorylist = new List<NavigationBar.NavBarElemInfo>();
		
		for(int i=0; i<nCategorieNum;i++)
		{
			SHOP_STATUS status = IntializeItemShopContent(serializeData, i);
			
			if(status != SHOP_STATUS.ERROR)
			{
				NavigationBar.NavBarElemInfo navBarElemInfo = new NavigationBar.NavBarElemInfo();
				InitializeItemShopCategory(serializeData, navBarElemInfo, i);
				categorylist.Add(navBarElemInfo);
			}
		}		
		navigationBarCategory.AddNavBarInfo(categorylist.ToArray());
		navigationBarCategory.Initialize();
	}
	
	/// <summary>
	/// Only items that are still purchasing, have seconds left and have a timer that GameTimerHUB
	/// reports as running are stopped and unsubscribed by item id; other items are left as they
	/// are.
	/// </summary>
	void DeInit()
	{
		// Save timers
		List<FootballManagement.PurchasedPlayerItem> itemsBeingPurchased = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.GetPurchasingItems();
		
		for(int i = 0; i < itemsBeingPurchased.Count; i++)
		{
			FootballManagement.PurchasedPlayerItem item = itemsBeingPurchased[i];
			
			if(item.IsPurchasing && item.SecondsLeft > 0 && GameLogic.GameTimerHUB.Instance.IsTimerRunning(item.id))
			{				
				GameLogic.GameTimerHUB.Instance.StopTimer(item.id);
				GameLogic.GameTimerHUB.Instance.UnSubscribe(item.id);
			}						
		}				
	}
	
	/// <summary>
	/// Copies the record at index into the nav entry: contentId ties the entry to the panel built
	/// from the same record, the item type string becomes its key, and menuConfiguratorId stays
	/// empty.
	/// </summary>
	private void InitializeItemShopCategory(ItemsShopCategoryInfo catInfo, NavigationBar.NavBarElemInfo navBarElemInfo, int index)
	{	
		navBarElemInfo.contentId = catInfo.itemsCategoryInfo[index].itemShopContentId;		
		
		navBarElemInfo.spriteName = catInfo.itemsCategoryInfo[index].spriteItemName;					
		navBarElemInfo.labelTitleKey = catInfo.itemsCategoryInfo[index].categoryName;		
		navBarElemInfo.key = catInfo.itemsCategoryInfo[index].itemType;
		
		navBarElemInfo.menuConfiguratorId = string.Empty;
	}
	
	/// <summary>
	/// The category string is parsed as PlayerItemType. Consumable splits by ConsumableType into an
	/// equippable stats panel or a drinks panel, and Item builds a player item panel. Enum.Parse
	/// throws on a string naming no member. A missing panel prefab yields ERROR, while any other
	/// category type returns COMPLETE without building a panel, so it still gets a nav entry.
	/// </summary>
	private SHOP_STATUS IntializeItemShopContent(ItemsShopCategoryInfo catInfo, int index)
	{
		FootballManagement.PlayerItemType categoryType = (FootballManagement.PlayerItemType)System.Enum.Parse(typeof(FootballManagement.PlayerItemType), catInfo.itemsCategoryInfo[index].categoryType);
		
		if(categoryType == FootballManagement.PlayerItemType.Consumable)
		{
			FootballManagement.ConsumableType consumableItemType = (FootballManagement.ConsumableType)System.Enum.Parse(typeof(FootballManagement.ConsumableType), catInfo.itemsCategoryInfo[index].itemType);
			if(FootballManagement.ConsumablesUtils.ConsumableTypeIsEquippable(consumableItemType))
			{
				if(itemShopContentStatPrefab != null)
				{
					GameObject itemShopContentGO = Instantiate(itemShopContentStatPrefab) as GameObject;
					UIMenu.ItemShopContentStats itemShopContent = itemShopContentGO.GetComponent<UIMenu.ItemShopContentStats>();						
					shopContentsList.Add(itemShopContent);	
									
					itemShopContent.SetInfo(catInfo.itemsCategoryInfo[index].categoryName, catInfo.itemsCategoryInfo[index].itemShopContentId, atlasConf, catInfo.itemsCategoryInfo[index].itemType);								
					// Setting the parent keeps the world transform, so scale and local position
					// are reset to place the panel at parentGO's origin at unit scale.
					itemShopContentGO.transform.parent = parentGO.transform;
					itemShopContentGO.transform.localScale = Vector3.one;
					itemShopContentGO.transform.localPosition = Vector3.zero;
					// Appends the category to the clone's name, e.g. a clone of Panel for category
					// Shoes is named Panel(Clone)-Shoes.
					itemShopContentGO.name = itemShopContentGO.name + "-" + catInfo.itemsCategoryInfo[index].categoryName;
					
					
					
					// The panel is subscribed to discounts and initialized before
					// InitializeItemShopConsumable adds one entry per fetched consumable.
					List<FootballManagement.ConsumableData> consumableItemList = FootballManagement.ManagementDataManager.GetInstance().GetConsumablesByType(consumableItemType);	
					itemShopContent.SubscribeToDiscount(DiscountManager.GetInstance());
					
					itemShopContent.Initialize();
					InitializeItemShopConsumable(itemShopContent, catInfo, consumableItemList, index);;
				}
				else
				{
					return SHOP_STATUS.ERROR;
				}
			}
			else /* item drink*/
			{	
				if(itemShopContentDrinkPrefab != null)
				{
					//Not show the legendary tickets in the drinks category menu
					if(catInfo.itemsCategoryInfo[index].categoryName == "NavBarTicket")
					{
						// Returning ERROR before instantiation means neither a drinks panel nor a
						// nav entry exists for this category.
						return SHOP_STATUS.ERROR;
					}
						
					GameObject itemShopContentGO = Instantiate(itemShopContentDrinkPrefab) as GameObject;
					UIMenu.ItemShopContentDrink itemShopContentDrink = itemShopContentGO.GetComponent<UIMenu.ItemShopContentDrink>();						
					shopContentsList.Add(itemShopContentDrink);	
									
					itemShopContentDrink.SetInfo(catInfo.itemsCategoryInfo[index].categoryName, catInfo.itemsCategoryInfo[index].itemShopContentId, atlasConf, catInfo.itemsCategoryInfo[index].itemType);								
					itemShopContentGO.transform.parent = parentGO.transform;
					itemShopContentGO.transform.localScale = Vector3.one;
					itemShopContentGO.transform.localPosition = Vector3.zero;
					itemShopContentGO.name = itemShopContentGO.name + "-" + catInfo.itemsCategoryInfo[index].categoryName;
					
					
					
					// Same steps as the stats panel, but the entries come from the drink entry
					// prefab via InitializeItemShopDrink.
					List<FootballManagement.ConsumableData> consumableItemList = FootballManagement.ManagementDataManager.GetInstance().GetConsumablesByType(consumableItemType);	
					itemShopContentDrink.SubscribeToDiscount(DiscountManager.GetInstance());
					itemShopContentDrink.Initialize();
					InitializeItemShopDrink(itemShopContentDrink, catInfo, consumableItemList, index);
				}
				else
				{
					return SHOP_STATUS.ERROR;
				}
			}
		}
		else if(categoryType == FootballManagement.PlayerItemType.Item)
		{
			if(itemShopContentPlayerItemPrefab != null)
			{
				GameObject itemShopContentGO = Instantiate(itemShopContentPlayerItemPrefab) as GameObject;
				UIMenu.ItemShopContentPlayerItems itemShopContent = itemShopContentGO.GetComponent<UIMenu.ItemShopContentPlayerItems>();						
				shopContentsList.Add(itemShopContent);	
								
				itemShopContent.SetInfo(catInfo.itemsCategoryInfo[index].categoryName, catInfo.itemsCategoryInfo[index].itemShopContentId, atlasConf, catInfo.itemsCategoryInfo[index].itemType);								
				itemShopContentGO.transform.parent = parentGO.transform;
				itemShopContentGO.transform.localPosition = Vector3.zero;	
				itemShopContentGO.transform.localScale = Vector3.one;
								
				// Player items are fetched by parsing the item type string as ItemType; unlike the
				// consumable panels, this instance's name gets no category suffix.
				List<FootballManagement.PlayerItemData> itemPlayerItemList = FootballManagement.ManagementDataManager.GetInstance().GetPlayerItemsByType((FootballManagement.ItemType) System.Enum.Parse(typeof(FootballManagement.ItemType), catInfo.itemsCategoryInfo[index].itemType));	
				itemShopContent.SubscribeToDiscount(DiscountManager.GetInstance());
				itemShopContent.Initialize();
				
				InitializePlayerShopItem(itemShopContent, catInfo, itemPlayerItemList, index);;
			}
			else
			{
				return SHOP_STATUS.ERROR;
			}
		}
		return SHOP_STATUS.COMPLETE;
	}
	
	/// <summary>
	/// Entry i pairs consumablesList[i] with itemInfo[i] of the same config record for its sprite
	/// and atlas, so the config must list at least as many items as the data returns, or the index
	/// throws. Nothing is created when the list is empty or the entry prefab is unset, and i is
	/// also passed to SetInfo as the entry index.
	/// </summary>
	private void InitializeItemShopConsumable(UIMenu.ItemShopContentStats itemShopContent, ItemsShopCategoryInfo catInfo, List<FootballManagement.ConsumableData> consumablesList, int index)
	{
		if(consumablesList.Count > 0 && itemShopConsumablePrefab != null)
		{
			for(int i=0;i<consumablesList.Count;i++)
			{
				GameObject itemShopConsumableGO = Instantiate(itemShopConsumablePrefab) as GameObject;
				UIMenu.ItemShopConsumable itemShopConsumable = itemShopConsumableGO.GetComponent<UIMenu.ItemShopConsumable>();	
				
				string spriteName = catInfo.itemsCategoryInfo[index].itemInfo[i].spriteItemName;
				itemShopConsumable.SetInfo(spriteName, consumablesList[i], i, catInfo.itemsCategoryInfo[index].itemInfo[i].itemShopAtlas);
				itemShopContent.AddItem(itemShopConsumableGO, itemShopConsumable);
			}
		}
	}	
	
	/// <summary>
	/// Player item version of the same pairing: itemPlayerItemList[i] goes with itemInfo[i], and it
	/// is skipped on an empty list or an unset prefab.
	/// </summary>
	private void InitializePlayerShopItem(UIMenu.ItemShopContentPlayerItems itemShopContent, ItemsShopCategoryInfo catInfo, List<FootballManagement.PlayerItemData> itemPlayerItemList, int index )
	{
		if(itemPlayerItemList.Count > 0 && itemShopPlayerItemPrefab != null)
		{
			for(int i=0;i<itemPlayerItemList.Count;i++)
			{
				GameObject itemShopPlayerItemGO = Instantiate(itemShopPlayerItemPrefab) as GameObject;
				UIMenu.ItemShopPlayerItem itemShopPlayerItem = itemShopPlayerItemGO.GetComponent<UIMenu.ItemShopPlayerItem>();
				
				string spriteName = catInfo.itemsCategoryInfo[index].itemInfo[i].spriteItemName;
				itemShopPlayerItem.SetInfo(spriteName, itemPlayerItemList[i], i, catInfo.itemsCategoryInfo[index].itemInfo[i].itemShopAtlas);
				itemShopContent.AddItem(itemShopPlayerItemGO, itemShopPlayerItem);
			}
		}
	}
	
	/// <summary>
	/// Drinks version: the entries come from the drink prefab but use the same ItemShopConsumable
	/// component and the same index pairing.
	/// </summary>
	private void InitializeItemShopDrink(UIMenu.ItemShopContentDrink itemShopContentDrink, ItemsShopCategoryInfo catInfo, List<FootballManagement.ConsumableData> consumablesList, int index)
	{
		if(consumablesList.Count > 0 && itemShopConsumableDrinkPrefab != null)
		{
			for(int i=0;i<consumablesList.Count;i++)
			{
				GameObject itemShopConsumableGO = Instantiate(itemShopConsumableDrinkPrefab) as GameObject;
				UIMenu.ItemShopConsumable itemShopConsumable = itemShopConsumableGO.GetComponent<UIMenu.ItemShopConsumable>();	
				
				string spriteName = catInfo.itemsCategoryInfo[index].itemInfo[i].spriteItemName;
				itemShopConsumable.SetInfo(spriteName, consumablesList[i], i, catInfo.itemsCategoryInfo[index].itemInfo[i].itemShopAtlas);
				itemShopContentDrink.AddItem(itemShopConsumableGO, itemShopConsumable);
			}
		}
	}	

	// Use this for deallocation
	private void OnDestroy()
	{
		// Timers are stopped first, then every panel built by Initialize releases its resources
		// through Dealloc.
		DeInit();		
		
		for(int i=0;i<shopContentsList.Count;i++)
		{
			shopContentsList[i].Dealloc();
		}
	}
}

/*
 * Loads the item shop configuration from a JSON text asset in Resources into a flat list of
 * category records. Load expects a top-level Root array of objects whose keys name groups such as
 * Drinks or Shoes. Each group holds an array of category objects, and each of those may carry an
 * items array of per-item entries. Records are appended in the order the groups are enumerated,
 * and keys not among the eleven group names passed to PopulateList are skipped.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;


public class ItemsShopCategoryInfo
{
	#region constants
	/// <summary>
	/// Joined with the separator, these form the Resources path Conf/ItemsShop/ItemsShopInfo that
	/// Load uses.
	/// </summary>
	public const string SaveDirectory = "Conf/ItemsShop";
    public const string SaveFile = "ItemsShopInfo";	
	public const string ItemName = "ItemsShopInfo";
	#endregion	
			
	public List<ItemsCategoryInfo> itemsCategoryInfo;
		
	public ItemsShopCategoryInfo()
	{
		itemsCategoryInfo = new List<ItemsCategoryInfo>();
	}

	/// <summary>
	/// Clears earlier records, so calling Load again replaces the list rather than appending to it.
	/// </summary>
	public void Load()
	{
		itemsCategoryInfo.Clear();
		
		string fullName= SaveDirectory+Path.AltDirectorySeparatorChar+ItemsShopCategoryInfo.SaveFile;
		TextAsset bindata= (TextAsset)Resources.Load(fullName);
		string jsonString = bindata.text;

		var dict = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string,object>;
		List<object> itemsShopList = (List<object>) dict["Root"];		
	
		for (int i = 0; i < itemsShopList.Count; i++)
		{
			Dictionary<string, object> categoryGroups = itemsShopList[i] as Dictionary<string, object>;
			// Each group key is offered to every group name; since the names differ, at most one
			// call matches and parses the group.
			foreach (KeyValuePair<string, object> keyVal in categoryGroups)
			{
				PopulateList("Drinks", keyVal);
				
				PopulateList("Shoes", keyVal);
				
				PopulateList("Housing", keyVal);
				
				PopulateList("Boat", keyVal);
				
				PopulateList("Airplane", keyVal);
						
				PopulateList("Accessory", keyVal);
				
				PopulateList("Cars", keyVal);
				
				PopulateList("Medikit", keyVal);
				
				PopulateList("ShinGuards", keyVal);
				
				PopulateList("KinesioTaping", keyVal);
				
				PopulateList("Ticket", keyVal);
			}			
		}
	}
	
	/// <summary>
	/// Parses the group only when keyVal's key equals id. Each array element becomes one
	/// ItemsCategoryInfo: recognised fields are copied as strings, with category stored in
	/// categoryType and type in itemType, and unknown keys are ignored. Inside items, absent fields
	/// keep their defaults: null strings, price 0 and isLock false.
	/// </summary>
	private void PopulateList(string id, KeyValuePair<string, object> keyVal)
	{
		if(keyVal.Key == id)
		{
			var itemList = (List<object>) keyVal.Value;

			for(var i =0; i < itemList.Count; i++)
			{
				Dictionary<string, object> item = itemList[i] as Dictionary<string, object>;
				ItemsCategoryInfo itemCategoryInfo = new ItemsCategoryInfo();

				foreach (KeyValuePair<string, object> catInfo in item)
				{
					switch(catInfo.Key)
					{							
						case "categoryName":
								itemCategoryInfo.categoryName = catInfo.Value.ToString();
							break;
						case "spriteItemName":
								itemCategoryInfo.spriteItemName = catInfo.Value.ToString();
							break;
						case "category":
								itemCategoryInfo.categoryType = catInfo.Value.ToString();
							break;
						case "type":
								itemCategoryInfo.itemType = catInfo.Value.ToString();
							break;
						case "itemShopContentId":
								itemCategoryInfo.itemShopContentId = catInfo.Value.ToString();
							break	;
						case "items":
							var innerList = (List<object>) catInfo.Value;
							for(int n=0;n<innerList.Count;n++)
							{
								Dictionary<string, object> items = innerList[n] as Dictionary<string, object>;
								ItemsInfo infoItems = new ItemsInfo();
								if(items.ContainsKey("itemId"))
								{
									infoItems.itemId = items["itemId"].ToString();
								}
								if(items.ContainsKey("spriteItemName"))
								{
									infoItems.spriteItemName = items["spriteItemName"].ToString();
								}
								if(items.ContainsKey("itemShopAtlas"))
								{
										infoItems.itemShopAtlas = items["itemShopAtlas"].ToString();
								}
								if(items.ContainsKey("spriteIconMoney"))
								{
										infoItems.spriteIconMoney = items["spriteIconMoney"].ToString();
								}
								if(items.ContainsKey("price"))
								{
										// Values are parsed from their string form, so a JSON
										// number 150 gives price 150 and a JSON true gives the
										// text True, which bool.Parse accepts; malformed values
										// throw.
										infoItems.price = int.Parse(items["price"].ToString());
								}
								
								if(items.ContainsKey("lock"))
								{
									infoItems.isLock = bool.Parse(items["lock"].ToString());
								}
								
								itemCategoryInfo.itemInfo.Add(infoItems);
							}
							break;
					}

				}
				itemsCategoryInfo.Add(itemCategoryInfo);
			}
		}
	}
			
	~ItemsShopCategoryInfo()
	{
		itemsCategoryInfo.Clear();
		itemsCategoryInfo = null;
	}
	
	/// <summary>
	/// One category record. itemInfo starts empty so PopulateList can append to it, and
	/// ItemShopManager reads it by position, pairing itemInfo[i] with the i-th item it fetches.
	/// </summary>
	public class ItemsCategoryInfo
	{
			public string categoryName;
			public string categoryType;
			public string itemType;
			public string itemShopContentId;
			public string spriteItemName;
			public List<ItemsInfo> itemInfo;
			
			public ItemsCategoryInfo()
			{
				itemInfo = new List<ItemsInfo>();
			}
						
			~ItemsCategoryInfo()
			{
				itemInfo.Clear();
				itemInfo = null;
				categoryName = null;
				itemShopContentId = null;
				categoryType = null;
				itemType = null;
				spriteItemName = null;
			}		
	}
	
	/// <summary>
	/// Per-item display and price data read from a category's items array.
	/// </summary>
	public class ItemsInfo
	{
			public string itemId;
			public string spriteItemName;
			public string itemShopAtlas;
			public string spriteIconMoney;
			public int price;				
			public bool isLock;		
			
			public ItemsInfo()
			{
					
			}
			~ItemsInfo()
			{
					itemId = null;
					spriteItemName = null;
					spriteIconMoney = null;
					itemShopAtlas = null;
			}		
	}	
}

/*
 * Loads consumable item definitions from a single JSON resource into ConsumableData objects held
 * in the inherited ItemList. Load parses each entry into an info record, filling defaults for the
 * optional keys and requiring extra keys only for some price and item types, then replaces
 * ItemList with the new objects. SaveElement only writes a debug log line, and Load reads no save
 * file.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace FootballManagement
{
	public class ConsumablesSaver : AutomergeListSaver
	{
		private bool haveSaveGame;
		
		public ConsumablesSaver()
		{
			SaveDirectory = "Conf/Management";
			SaveFile = "consumables";
			ItemName = "consumables";
		}

		public bool HaveSaveGame
		{
			get { return haveSaveGame; }
		}
		
		/// <summary>
		/// Casts with "as", so an entry of another type comes back as null; an index outside
		/// ItemList throws.
		/// </summary>
		public ConsumableData GetItem(int index)
		{
			return ItemList[index] as ConsumableData;
		}
		
		/// <summary>
		/// Returns a fresh list on each call, but the ConsumableData objects in it are the ones
		/// ItemList holds.
		/// </summary>
		public List<ConsumableData> GetItems()
		{
			List<ConsumableData> itemList = new List<ConsumableData>();
			
			for (int i = 0; i < ItemList.Count; i++)
			{
				itemList.Add(ItemList[i] as ConsumableData);
			}
			
			return itemList;
		}
		
		public override void SaveElement(ref Dictionary<string, object> itemToSave, int index)
		{
			Debug.Log("ConsumablesSaver.Save");
		}
		
		public override void Load()
		{
			#region LOAD
			string resourcePath = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile;
			// Loads one asset only. If it is missing or not a TextAsset, file is null and reading
			// its text throws before ItemList is touched.
			TextAsset file = Resources.Load(resourcePath) as TextAsset;
			string jsonText = file.text;
			Resources.UnloadAsset(file);
			file = null;
			
			List<ConsumableData.ConsumableDataInfo> itemDataInfos = new List<ConsumableData.ConsumableDataInfo>();
			
			Dictionary<string, object> itemsList = Json.Deserialize(jsonText) as Dictionary<string, object>;
			List<object> items = (List<object>)itemsList["consumables"];
			for (int i = 0; i < items.Count; i++)
			{
				Dictionary<string, object> itemValues = items[i] as Dictionary<string, object>;
				ConsumableData.ConsumableDataInfo consumableDataInfo;
				consumableDataInfo = new ConsumableData.ConsumableDataInfo();
				
				consumableDataInfo.id = itemValues["id"].ToString();
				consumableDataInfo.name = itemValues["name"].ToString();
				consumableDataInfo.level = int.Parse(itemValues["level"].ToString());
				consumableDataInfo.type = (ConsumableType)Enum.Parse(
					typeof(ConsumableType),
					itemValues["type"].ToString()
				);
				if (itemValues.ContainsKey("priceType"))
				{
					consumableDataInfo.priceType = (ConsumableData.ItemPriceType)Enum.Parse(
						typeof(ConsumableData.ItemPriceType),
						itemValues["priceType"].ToString()
					);
				}
				else
				{
					consumableDataInfo.priceType = ConsumableData.ItemPriceType.ProgressiveByLevel;
				}
				consumableDataInfo.moneyPrice = int.Parse(itemValues["moneyPrice"].ToString());
				// Only ByMatchMoney items need "moneyPriceMatchSalaryPerc", and for them it is
				// required. float.Parse follows the current culture's decimal separator.
				if (consumableDataInfo.priceType == ConsumableData.ItemPriceType.ByMatchMoney)
				{
					consumableDataInfo.moneyPriceMatchSalaryPercentage = float.Parse(itemValues["moneyPriceMatchSalaryPerc"].ToString());
				}
				if (itemValues.ContainsKey("goldPrice"))
				{
					consumableDataInfo.goldPrice = int.Parse(itemValues["goldPrice"].ToString());
				}
				else
				{
					consumableDataInfo.goldPrice = 0;
				}
				if (itemValues.ContainsKey("priceMode"))
				{
					consumableDataInfo.priceMode = (MoneyAndGoldPriceMode)Enum.Parse(
						typeof(MoneyAndGoldPriceMode),
						itemValues["priceMode"].ToString()
					);
				}
				else
				{
					consumableDataInfo.priceMode = MoneyAndGoldPriceMode.BothRequired;
				}
				if (itemValues.ContainsKey("numUses"))
				{
					consumableDataInfo.numUses = int.Parse(itemValues["numUses"].ToString());
				}
				else
				{
					consumableDataInfo.numUses = -1;
				}
				if (itemValues.ContainsKey("footballSkills"))
				{
					// Skills missing from the dictionary keep the values FootballSkillsData starts
					// with; items with no skills block get an all-default instance rather than
					// null.
					FootballSkillsData skillsMods = new FootballSkillsData();
					IDictionary<string, object> skillsDict = (IDictionary<string, object>)itemValues["footballSkills"];
					if (skillsDict.ContainsKey("power"))
					{
						skillsMods.power = int.Parse(skillsDict["power"].ToString());
					}
					if (skillsDict.ContainsKey("control"))
					{
						skillsMods.control = int.Parse(skillsDict["control"].ToString());
					}
					if (skillsDict.ContainsKey("technique"))
					{
						skillsMods.technique = int.Parse(skillsDict["technique"].ToString());
					}
					if (skillsDict.ContainsKey("endurance"))
					{
						skillsMods.endurance = int.Parse(skillsDict["endurance"].ToString());
					}
					if (skillsDict.ContainsKey("vision"))
					{
						skillsMods.vision = int.Parse(skillsDict["vision"].ToString());
					}
					consumableDataInfo.skillsMods = skillsMods;
				}
				else
				{
					consumableDataInfo.skillsMods = new FootballSkillsData();
				}
				if (itemValues.ContainsKey("efficacy"))
				{
					consumableDataInfo.efficacy = int.Parse(itemValues["efficacy"].ToString());
				}
				else
				{
					consumableDataInfo.efficacy = 0;
				}

				// Football shoes require both "style" and "colors"; other item types ignore these
				// keys.
				if (consumableDataInfo.type == ConsumableType.FootballShoes)
				{
					consumableDataInfo.style = (SoccerShoesStyle)Enum.Parse(
						typeof(SoccerShoesStyle),
						itemValues["style"].ToString()
					);
				}
				if (consumableDataInfo.type == ConsumableType.FootballShoes)
				{
					consumableDataInfo.colors = new List<Color>();
					List<object> colors = (List<object>)itemValues["colors"];
					for (int c = 0; c < colors.Count; c++)
					{
						consumableDataInfo.colors.Add(StringToColor(colors[c].ToString()));
					}
				}
				
				if (itemValues.ContainsKey("purchaseTime"))
				{
					consumableDataInfo.purchaseTime = int.Parse(itemValues["purchaseTime"].ToString());
				}
				else
				{
					consumableDataInfo.purchaseTime = 0;
				}
				if (itemValues.ContainsKey("skipTimeGoldPrice"))
				{
					consumableDataInfo.skipTimeGoldPrice = int.Parse(itemValues["skipTimeGoldPrice"].ToString());
				}
				else
				{
					consumableDataInfo.skipTimeGoldPrice = 0;
				}
				
				itemDataInfos.Add(consumableDataInfo);
			}
			jsonText = null;
			
			ItemList.Clear();
			
			for (int i = 0; i < itemDataInfos.Count; i++)
			{
				ConsumableData consumableData = new ConsumableData(itemDataInfos[i]);
				ItemList.Add(consumableData);
			}
			#endregion
		}
		
		/// <summary>
		/// Takes "R,G,B" with components from 0 to 255 and scales each to 0 to 1. For example,
		/// "255,128,0" gives (1, 128/255, 0) with full alpha. Fewer than three parts throws, and
		/// extra parts are ignored.
		/// </summary>
		private Color StringToColor(string colorString)
		{
			string[] colorParts = colorString.Split(',');
			return new Color(float.Parse(colorParts[0])/255f, float.Parse(colorParts[1])/255f, float.Parse(colorParts[2])/255f);
		}
	}
}

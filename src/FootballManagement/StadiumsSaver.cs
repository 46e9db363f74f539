/*
 * Fills ItemList with one StadiumData for each entry of the bundled stadiums JSON asset, which it
 * finds under SaveDirectory/SaveFile in Resources. Each entry is read key by key into a
 * StadiumData.StadiumDataInfo, so keys may come in any order and unknown keys are ignored. GetItem
 * and GetItems cast the stored items back to StadiumData.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.IO;
using FootballManagement;
using System.Collections.Generic;

namespace FootballManagement
{
	/// <summary>
	/// Loads stadiums and their level data from a file into a Map hashcode -> StadiumData
	/// </summary>
	public class StadiumsSaver : AutomergeListSaver
	{
		private bool haveSaveGame = false;
		
		public StadiumsSaver()
		{
			SaveDirectory = "Conf/Management";
			SaveFile = "stadiums";
			ItemName = "stadiums";
		}

		public bool HaveSaveGame
		{
			get { return haveSaveGame; }
		}
		
		/** Gets stadium data at a given index */
		public StadiumData GetItem(int index)
		{
			return (StadiumData)ItemList[index];
		}
		
		/// <summary>
		/// Builds a new list on each call; the `as` cast puts null in place of any item that is not
		/// a StadiumData.
		/// </summary>
		public List<StadiumData> GetItems()
		{		
			List<StadiumData> items = new List<StadiumData>();

			for(int i=0; i<ItemList.Count; i++)
			{
				items.Add(ItemList[i] as StadiumData);
			}
			
			return items;
		}
		
		/// <summary>
		/// Only logs; nothing is added to itemToSave.
		/// </summary>
		public override void SaveElement(ref Dictionary<string, System.Object> itemToSave, int index)
		{
			UnityEngine.Debug.Log("StadiumsSaver.Save");
		}
		
		public override void Load()
		{
			string resourcesPath = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile;
			object res = Resources.Load(resourcesPath);
			// If no asset exists at that path, the cast yields null and reading text throws
			// NullReferenceException.
			TextAsset stadiumFile = (TextAsset)res;
			string stadiumJson = stadiumFile.text;
			Resources.UnloadAsset(stadiumFile);
			stadiumFile = null;
			
			List<StadiumData.StadiumDataInfo> stadiumList = new List<StadiumData.StadiumDataInfo>();
			Dictionary<string, System.Object> dict = Json.Deserialize(stadiumJson) as Dictionary<string, System.Object>;
			List<System.Object> stadiumArrayJsonList = (List<System.Object>)dict["stadiums"]; // We already know this structure
			
			for (int i = 0; i < stadiumArrayJsonList.Count; i++)
			{
				Dictionary<string, System.Object> stadiumJsonObj = stadiumArrayJsonList[i] as Dictionary<string, System.Object>;

				StadiumData.StadiumDataInfo curStadiumData = new StadiumData.StadiumDataInfo();

				// Keys absent from an entry leave the matching field as new StadiumDataInfo() set
				// it; ambientModes in particular is only created when its key is present.
				foreach(var stadiumInfo in stadiumJsonObj)
				{
					switch(stadiumInfo.Key)
					{
					case "id":
						curStadiumData.id = stadiumInfo.Value.ToString();
						break;
					case "name":
						curStadiumData.name = stadiumInfo.Value.ToString();
						break;
					case "ambientModes":
						curStadiumData.ambientModes = new List<string>();
						// Each mode is stored through ToString, so a number in the array is kept
						// as its text form.
						List<System.Object> stadiumAmbientModesJson = (List<System.Object>)stadiumInfo.Value;
						
						for(int j=0; j < stadiumAmbientModesJson.Count; j++)
						{
							string ambientMode = stadiumAmbientModesJson[j].ToString();
							curStadiumData.ambientModes.Add(ambientMode);
						}
						break;
					case "numLevels":
						curStadiumData.numLevels = Int32.Parse(stadiumInfo.Value.ToString());
						break;
					case "basePrestige":
						curStadiumData.basePrestige = Int32.Parse(stadiumInfo.Value.ToString());
						break;
					case "fieldType":
						// Enum.Parse is case-sensitive here and throws ArgumentException for a
						// name that StadiumFieldType does not define.
						curStadiumData.fieldType = (StadiumFieldType)Enum.Parse(typeof(StadiumFieldType), stadiumInfo.Value.ToString());
						break;
					case "subSchema":
						curStadiumData.subSchema = stadiumInfo.Value.ToString();
						break;
					}
				}
				
				stadiumList.Add(curStadiumData);
			}
			
			stadiumJson = null;
			
			// ItemList is cleared only after all entries have parsed, so a parse failure leaves
			// the previous items in place.
			ItemList.Clear();
			for(int i=0; i<stadiumList.Count; i++)
			{
				StadiumData newSponsor = new StadiumData(stadiumList[i]);
				ItemList.Add(newSponsor);
			}
		}
	}
}

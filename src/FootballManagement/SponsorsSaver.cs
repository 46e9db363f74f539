/*
 * Reads the bundled sponsor list from the Resources asset at SaveDirectory/SaveFile, parses each
 * JSON entry into a SponsorData.SponsorDataInfo, and replaces ItemList with one SponsorData per
 * entry. GetItem and GetItems cast the stored items back to SponsorData, so they return whatever
 * Load last put into ItemList.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.IO;
using System.Collections.Generic;
using FootballManagement;

namespace FootballManagement
{
	/** Loads and saves sponsors data from a file into a set of sponsors */
	public class SponsorsSaver : AutomergeListSaver
	{
		private bool haveSaveGame = false;
		
		public SponsorsSaver()
		{
			SaveDirectory = "Conf/Management";
			SaveFile = "sponsors";
			ItemName = "sponsors";
		}
		
		public bool HaveSaveGame
		{
			get { return haveSaveGame; }
		}
		
		/** Gets sponsor data at a given index */
		public SponsorData GetItem(int index)
		{
			return (SponsorData)ItemList[index]; // As it is an IItemHash
		}
		
		/// <summary>
		/// Builds a new list on each call, so callers can change it without touching ItemList; the
		/// `as` cast puts null in place of any item that is not a SponsorData.
		/// </summary>
		public List<SponsorData> GetItems()
		{
			List<SponsorData> items = new List<SponsorData>();

			for(int i=0; i<ItemList.Count; i++)
			{
				items.Add(ItemList[i] as SponsorData);
			}
			
			return items;
		}

		public override void SaveElement(ref Dictionary<string, System.Object> itemToSave, int index)
		{
		}
		
		public override void Load()
		{
			string resourcesPath = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile; // "Conf/Management/sponsors"
			object res = Resources.Load(resourcesPath);
			TextAsset sponsorFile = (TextAsset)res;
			// If no asset exists at that path, the cast yields null and reading text throws
			// NullReferenceException.
			string sponsorsJson = sponsorFile.text;
			// The text is copied into a string before the asset is unloaded, so the JSON stays
			// usable afterwards.
			Resources.UnloadAsset(sponsorFile);
			sponsorFile = null;

			List<SponsorData.SponsorDataInfo> sponsorsList = new List<SponsorData.SponsorDataInfo>();
			Dictionary<string, System.Object> dict = Json.Deserialize(sponsorsJson) as Dictionary<string, System.Object>;
			List<System.Object> sponsorsJson2 = (List<System.Object>)dict["sponsors"]; // We already know this structure
			
			for (int i = 0; i < sponsorsJson2.Count; i++)
			{
				Dictionary<string, System.Object> sponsorJson = sponsorsJson2[i] as Dictionary<string, System.Object>;
				
				SponsorData.SponsorDataInfo curSponsorData = new SponsorData.SponsorDataInfo();
				curSponsorData.id = sponsorJson["id"].ToString();
				curSponsorData.name = sponsorJson["name"].ToString();
				// Every key is required: a missing one throws KeyNotFoundException, and a
				// non-integer value makes Int32.Parse throw FormatException.
				curSponsorData.money = Int32.Parse(sponsorJson["money"].ToString());
				curSponsorData.styleRequirement = Int32.Parse(sponsorJson["styleRequirement"].ToString());
				curSponsorData.prestigeRequirement = Int32.Parse(sponsorJson["prestigeRequirement"].ToString());
				curSponsorData.level = Int32.Parse(sponsorJson["level"].ToString());
				
				sponsorsList.Add(curSponsorData);
			}
			
			sponsorsJson = null;
			
			// ItemList is cleared only after every entry has parsed, so if parsing throws, the
			// previous ItemList is left intact.
			ItemList.Clear();
			for(int i=0; i<sponsorsList.Count; i++)
			{
				SponsorData newSponsor = new SponsorData(sponsorsList[i]);
				ItemList.Add(newSponsor);
			}
		}
	}
}

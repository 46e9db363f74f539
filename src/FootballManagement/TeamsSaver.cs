/*
 * Keeps the loaded teams in one dictionary keyed by each TeamData's HashCode and moves them
 * between bundled data, save files and memory. LoadAndJsonDeserializeTeamsDb reads a database's
 * bundled team list from Resources and, when a valid save file for that database exists, takes
 * each team's league ids from the saved record; every other team field always comes from the
 * bundled file. DoSave goes the other way: it writes one file per country holding the id and
 * league ids of club teams, then clears every dirty flag through Clean. Delete removes those files
 * from the current save slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using MiniJSON;

namespace FootballManagement
{
	/// <summary>
	/// Saves a set of teams into a savefile game
	/// </summary>
	public class TeamsSaver : SmLoader, SmSaver, LoaderAndSaver
	{
		/// <summary>
		/// Passed to FilesUtility.XOR when a save file is read and to SerializeSave when one is
		/// written, so both sides use the same value.
		/// </summary>
		const char XORValue = '&';
		/// <summary>
		/// IsDirty checks this first, and Clean resets it.
		/// </summary>
		private bool dirty = false;
		/// <summary>
		/// Keyed by TeamData.HashCode. Loading adds entries with Dictionary.Add, so a team whose
		/// HashCode is already present makes the load throw ArgumentException.
		/// </summary>
		private Dictionary<int, IItemHash> items = new Dictionary<int, IItemHash>(); 
		
		public TeamsSaver()
		{
			GlobalConfSaveDirectory = "GlobalConf/Management";
			SaveDirectory = "Conf/Management";
			SaveFile = "teams";
			ItemName = "teams";
		}

		public string GlobalConfSaveDirectory
		{
			get;
			set;
		}

		public string SaveDirectory
		{
			get;
			set;
		}
		
		public string SaveFile
		{
			get;
			set;
		}
		
		public string ItemName
		{
			get;
			set;
		}

		public Dictionary<int, IItemHash> ItemList
		{
			get { return items; }
		}
		
		/// <summary>
		/// Returns at the first dirty item. With no items and the own flag false, it returns false.
		/// </summary>
		public bool IsDirty()
		{
			if(dirty)
			{
				return true;
			}
			
			foreach(KeyValuePair<int, IItemHash> item in items)
			{
				if(item.Value.Dirty)
				{
					return true;
				}
			}
			
			return false;
		}

		/** Gets team data at a given index */
		public TeamData GetItem(int index)
		{
			// index is a dictionary key, the team's HashCode, and not a position. An absent key
			// throws KeyNotFoundException, and an item that is not a TeamData throws
			// InvalidCastException.
			return (TeamData)ItemList[index];
		}

		/// <summary>
		/// The order follows the dictionary's enumeration, not load order; items that are not
		/// TeamData become null.
		/// </summary>
		public List<TeamData> GetItems()
		{		
			List<TeamData> items = new List<TeamData>();

			foreach(IItemHash item in ItemList.Values)
			{
				items.Add(item as TeamData);
			}
			
			return items;
		}

		/// <summary>
		/// Looks the team up by HashCode; Dictionary.Add throws if itemToSave already holds name or
		/// shortName.
		/// </summary>
		public void GlobalSave(ref Dictionary<string, System.Object> itemToSave, int index)
		{
			TeamData team = GetItem(index);
			itemToSave.Add("name", team.FullName);
			itemToSave.Add("shortName", team.ShortName);
		}

		public void DoSave(string basePath)
		{
			// When neither the saver nor any team is dirty, nothing is written and Clean is not
			// reached.
			if(IsDirty() == false)
			{
				return;
			}
			
			// Example: with SaveFile "teams", a country key of 42 is written to
			// Persistent_Data_Path/basePath/<sub-slot>/teams42.txt, because the key and ".txt" are
			// appended below.
			string resourcesPath = basePath + Path.AltDirectorySeparatorChar + SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + SaveFile;
			// Saved records are grouped by countryId; the parallel map marks which groups hold at
			// least one dirty team.
			Dictionary<int, List<object>> mapOfCountries = new Dictionary<int, List<object>>();
			Dictionary<int, bool> mapOfCountriesIsDirty = new Dictionary<int, bool>();
			
			foreach(KeyValuePair<int, IItemHash> pairItem in ItemList)
			{
				IItemHash item = pairItem.Value;
				Dictionary<string, object> itemToSave = new Dictionary<string, object>();
				itemToSave.Add("id", item.ID);
				// SaveElement adds leagueIds only for club teams, so every other team keeps just
				// its id and is skipped below.
				SaveElement(ref itemToSave, item);
				
				// If does not have more than the ids, do not save it
				if(itemToSave.Keys.Count <= 1)
				{
					continue;
				}
				
				TeamData team = (TeamData) item;
				int countryId = team.CompleteId.countryId;
				
				if(mapOfCountries.ContainsKey(countryId) == false)
				{
					mapOfCountries.Add(countryId, new List<object>());
					mapOfCountriesIsDirty.Add(countryId, false);
				}
				
				// Clean records of a country are collected too, because a rewritten country file
				// must hold every saved team of that country and not just the changed ones.
				mapOfCountries[countryId].Add(itemToSave);
				
				if(team.Dirty)
				{
					mapOfCountriesIsDirty[countryId] = true;
				}
			}

			foreach(KeyValuePair<int, List<object>> mapCountryAndListTeams in mapOfCountries)
			{
				// A country whose saved teams are all clean keeps its existing file. A dirty team
				// that was skipped above does not mark its country.
				if(mapOfCountriesIsDirty[mapCountryAndListTeams.Key] == false)
				{
					continue;
				}

				Dictionary<string, System.Object> dict = new Dictionary<string, System.Object>();
				List<object> teamsListJson = mapCountryAndListTeams.Value;
				
				// The file id joins ItemName and the country key, e.g. "teams42". The list sits
				// under ItemName, and the loader reads it back from the literal key "teams".
				dict.Add("id", ItemName + mapCountryAndListTeams.Key);
				dict.Add("version", "1");
				dict.Add(ItemName, teamsListJson);

				// The directory is created the first time it is needed; the path is the same for
				// every country.
				if(FilesUtility.ExistDirectoryAtDataPath(basePath + Path.AltDirectorySeparatorChar + SaveManager.CurrentSaveSubSlotPath()) == false)
				{
					FilesUtility.MakeDirectoryAtDataPath(basePath + Path.AltDirectorySeparatorChar + SaveManager.CurrentSaveSubSlotPath());
				}
				MiniJSON.Json.SerializeSave(dict, FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + resourcesPath + mapCountryAndListTeams.Key + ".txt", XORValue);
				dict = null;
			}
			
			// Clears every flag, including those of teams in countries that were not rewritten and
			// of non-club teams, so IsDirty no longer reports their changes.
			Clean();
		}

		public void Clean()
		{
			dirty = false;
			
			foreach(KeyValuePair<int, IItemHash> item in items)
			{
				item.Value.Clean();
			}
		}

		/// <summary>
		/// The cast is unchecked, so an item that is not a TeamData throws InvalidCastException.
		/// </summary>
		public void SaveElement(ref Dictionary<string, System.Object> itemToSave, IItemHash team)
		{
			TeamData teamData = (TeamData) team;
			
			if(teamData.MacroType == TeamMacroType.Club)
			{
				itemToSave.Add("leagueIds", teamData.GetLeagueIds);
			}
		}
		
		public void DoLoad()
		{
		}

		/// <summary>
		/// Appends to the saver's own items, so loading the same database twice throws on the
		/// duplicate HashCodes.
		/// </summary>
		public List<TeamData> Load(string savedDbId)
		{
			return LoadAndJsonDeserializeTeamsDb (savedDbId, ref items);
		}

		/// <summary>
		/// Loads the teams of the given database, merging the saved data with the original one
		/// </summary>
		/// <returns>The teams created.</returns>
		/// <param name="savedDbId">Database identifier of the teams file.</param>
		public List<TeamData> LoadAndJsonDeserializeTeamsDb(string savedDbId, ref Dictionary<int, IItemHash> teamsListToAppendTo, bool forceInitialConfig = false)
		{
			// The save file name uses savedDbId.GetHashCode(), while the bundled paths below use
			// savedDbId as text.
			string resourcesPath = SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + SaveFile + savedDbId.GetHashCode();
			string jsonContent = null;
			char[] buffer = null;
							
			// forceInitialConfig skips the save file, so only bundled data is used.
			if(forceInitialConfig == false)
			{
				buffer = FilesUtility.ReadFromDataPathToChar(resourcesPath + ".txt");
			}
			
			if(buffer != null)
			{
				// The file contents go through FilesUtility.XOR with XORValue before they are
				// treated as JSON text.
				buffer = FilesUtility.XOR(buffer, XORValue);
				jsonContent = new string(buffer);
				buffer = null;
			}
			
			List<object> teamArrayJsonList;
			List<System.Object> initialTeamsList = null;

			// A missing or invalid save file falls back to bundled data only, with an empty list
			// of saved records.
			if(jsonContent == null || FilesUtility.ValidateJson(jsonContent) == false)
			{
				// Complete initialized savefile not found... try loading the initial empty file instead
				string initialResourcesPath = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile + Path.AltDirectorySeparatorChar + SaveFile + savedDbId;
				object initialRes = Resources.Load(initialResourcesPath);
				
				// No initial file found, try to find the autogenerated ones!
				if(initialRes == null)
				{
					string autogResourcesPath = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile + Path.AltDirectorySeparatorChar + "autogenerated" + Path.AltDirectorySeparatorChar + SaveFile + savedDbId;
					initialRes = Resources.Load(autogResourcesPath);
				}

				TextAsset initialTeamFile = (TextAsset)initialRes;
				initialRes = null;
				jsonContent = initialTeamFile.text;
				Resources.UnloadAsset(initialTeamFile);
				initialTeamFile = null;
				Dictionary<string, System.Object> dict = Json.Deserialize(jsonContent) as Dictionary<string, System.Object>;
				teamArrayJsonList = (List<System.Object>)dict["teams"]; // We already know this structure
				// With no saved records, every team below takes its league ids from its bundled
				// entry.
				initialTeamsList = new List<System.Object>();
			}
			else
			{
				Dictionary<string, System.Object> dict = Json.Deserialize(jsonContent) as Dictionary<string, System.Object>;
				// In this branch the saved file's records go into initialTeamsList. The bundled
				// file is still read next because it holds all the other team fields.
				initialTeamsList = (List<System.Object>)dict["teams"]; // We already know this structure

				// Load the regular file
				string initialResourcesPath = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile + Path.AltDirectorySeparatorChar + SaveFile + savedDbId;
				object initialRes = Resources.Load(initialResourcesPath);
				
				// No initial file found, try to find the autogenerated ones!
				if(initialRes == null)
				{
					string autogResourcesPath = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile + Path.AltDirectorySeparatorChar + "autogenerated" + Path.AltDirectorySeparatorChar + SaveFile + savedDbId;
					initialRes = Resources.Load(autogResourcesPath);
				}
				
				TextAsset initialTeamFile = (TextAsset)initialRes;
				initialRes = null;
				jsonContent = initialTeamFile.text;
				Resources.UnloadAsset(initialTeamFile);
				initialTeamFile = null;
				dict = Json.Deserialize(jsonContent) as Dictionary<string, System.Object>;
				teamArrayJsonList = (List<System.Object>)dict["teams"]; // We already know this structure
			}
			
			List<TeamData.TeamDataInfo> teamsList = new List<TeamData.TeamDataInfo>();				
			jsonContent = null;
			ManagementDataManager dataManager = ManagementDataManager.GetInstance();

			// Map of the saved team data by team id
			Dictionary<string, Dictionary<string, object>> idToModifiedObjMap = new Dictionary<string, Dictionary<string, object>>();
			
			// Create and populate this map
			for (int j = 0; j < initialTeamsList.Count; j++)
			{
				Dictionary<string, System.Object> curItemData = initialTeamsList[j] as Dictionary<string, System.Object>;
				string curItemDataCurId = curItemData["id"].ToString();
				idToModifiedObjMap.Add(curItemDataCurId, curItemData);
			}
			
			for (int j = 0; j < teamArrayJsonList.Count; j++)
			{
				Dictionary<string, System.Object> curTeam = teamArrayJsonList[j] as Dictionary<string, System.Object>;

				TeamData.TeamDataInfo team = new TeamData.TeamDataInfo();
				team.leagueIds = new List<int>();
				team.shirts = new List<ShirtData>();
				// id, name, type, and skills with attack, midfield and defense are required; the
				// other fields fall back to defaults below.
				team.id = curTeam["id"].ToString();
				team.name = curTeam["name"].ToString();
				if(curTeam.ContainsKey("shortName") && curTeam["shortName"] != null)
				{
					team.shortName = curTeam["shortName"].ToString();
				}
				
				if(curTeam.ContainsKey("countryId"))
				{
					// countryId is stored as the hash of its text, not as the text itself.
					team.countryId = curTeam["countryId"].ToString().GetHashCode();
				}
	
				// An absent schedule means true. An absent wealth means 1.0, and absent prestige,
				// leagueYear0Rank and tormetroWorldRanking mean 0.
				if(curTeam.ContainsKey("schedule"))
				{
					team.schedule = bool.Parse(curTeam["schedule"].ToString ());
				}
				else
				{
					team.schedule = true;
				}
				team.type = (TeamType)Enum.Parse(typeof(TeamType), curTeam["type"].ToString());
				
				TeamSkills skills = new TeamSkills();
				IDictionary<string, System.Object> skillTeam = (IDictionary<string, System.Object>)curTeam["skills"];
				skills.attack = Int32.Parse(skillTeam["attack"].ToString());
				skills.midfield = Int32.Parse(skillTeam["midfield"].ToString());
				skills.defense = Int32.Parse(skillTeam["defense"].ToString());
				team.skills = skills;

				if(curTeam.ContainsKey("wealth"))
				{
					team.wealth = float.Parse(curTeam["wealth"].ToString());
				}
				else
				{
					team.wealth = 1.0f;
				}
				
				if(curTeam.ContainsKey("prestige"))
				{
					team.prestige = Int32.Parse(curTeam["prestige"].ToString());
				}
				else
				{
					team.prestige = 0;
				}

				if(curTeam.ContainsKey("leagueYear0Rank"))
				{
					team.leagueYear0Rank = Int32.Parse(curTeam["leagueYear0Rank"].ToString());
				}
				else
				{
					team.leagueYear0Rank = 0;
				}

				if(curTeam.ContainsKey("tormetroWorldRanking"))
				{
					team.tormetroWorldRanking = float.Parse(curTeam["tormetroWorldRanking"].ToString());
				}
				else
				{
					team.tormetroWorldRanking = 0;
				}

				Dictionary<string, object> curTeamAppendedData;
				bool hugeIdMode;
				
				// A saved record replaces the bundled one for league ids only. hugeIdMode marks
				// that the ids come from the bundled entry as text and must be hashed.
				if(idToModifiedObjMap.ContainsKey(team.id))
				{
					curTeamAppendedData = idToModifiedObjMap[team.id];
					hugeIdMode = false;
				}
				else
				{
					curTeamAppendedData = curTeam;
					hugeIdMode = true;
				}
				
				// Check that the maps have contents not modifies
				if(curTeamAppendedData.ContainsKey("leagueIds"))
				{
					// A saved record without leagueIds leaves the team with no leagues; the
					// bundled list is not used as a fallback in that case.
					List<System.Object> leaguesListJson = (List<System.Object>)curTeamAppendedData["leagueIds"];
					
					for(int k = 0; k < leaguesListJson.Count; k++)
					{
						int leagueId;
						
						// Saved ids are already integers and are parsed, while bundled ids are
						// text and are hashed: a saved 12345 stays 12345, and a bundled id string
						// becomes its GetHashCode value.
						if(hugeIdMode == false)
						{
							leagueId = int.Parse(leaguesListJson[k].ToString());
						}
						else
						{
							leagueId = leaguesListJson[k].ToString().GetHashCode();
						}
						
						team.leagueIds.Add(leagueId);
					}
				}
				
				// Shirts always come from the bundled entry, never from the saved record.
				if(curTeam.ContainsKey("shirts"))
				{
					List<System.Object> teamShirtsJson = (List<System.Object>)curTeam["shirts"];				
					
					for(int k = 0; k < teamShirtsJson.Count; k++)
					{
						IDictionary<string, System.Object> teamShirtsObjJson = (Dictionary<string, System.Object>)teamShirtsJson [k];
						ShirtData shirt = new ShirtData();
						shirt.shirtStyle = (ShirtStyle)Enum.Parse(typeof(ShirtStyle), teamShirtsObjJson ["shirtStyle"].ToString());
						shirt.shirtColors = new List<Color>();
						List<System.Object> shirtColorsObjJson = (List<System.Object>)teamShirtsObjJson ["shirtColors"];

						for(int z = 0; z < shirtColorsObjJson.Count; z++)
						{
							shirt.shirtColors.Add(StringToColor(shirtColorsObjJson[z].ToString()));
						}
						
						if(teamShirtsObjJson.ContainsKey("tags"))
						{
							// Only the text of the tags value is kept, as a one-element array.
							string tag = teamShirtsObjJson["tags"].ToString();
							shirt.tags = new string[1]{ tag };
						}
						
						team.shirts.Add(shirt);
					}
				}
				
				// A team with no shirts gets two plain ones, white/black/gray and red/blue/white,
				// so every team ends up with at least one shirt.
				if(team.shirts.Count == 0)
				{
					ShirtData shirt0 = new ShirtData();
					shirt0.shirtStyle = ShirtStyle.Plain;
					shirt0.shirtColors = new List<Color>();
					shirt0.shirtColors.Add(Color.white);
					shirt0.shirtColors.Add(Color.black);
					shirt0.shirtColors.Add(Color.gray);
					
					ShirtData shirt1 = new ShirtData();
					shirt1.shirtStyle = ShirtStyle.Plain;
					shirt1.shirtColors = new List<Color>();
					shirt1.shirtColors.Add(Color.red);
					shirt1.shirtColors.Add(Color.blue);
					shirt1.shirtColors.Add(Color.white);
					
					team.shirts.Add(shirt0);
					team.shirts.Add(shirt1);
				}

				teamsList.Add(team);
			}

			List<TeamData> teamsCreated = new List<TeamData>();
			
			for (int j = 0; j < teamsList.Count; j++)
			{
				// Each team is tagged with the hash of savedDbId, registered with
				// ManagementDataManager, then added to the shared dictionary. A duplicate HashCode
				// throws ArgumentException partway through, after the earlier teams have already
				// been added.
				TeamData newTeam = new TeamData(teamsList[j], savedDbId.GetHashCode());
				dataManager.InitTeam(newTeam);
				teamsListToAppendTo.Add(newTeam.HashCode, newTeam);
				teamsCreated.Add(newTeam);
			}
			
			// Returns only this call's teams, while teamsListToAppendTo accumulates across calls.
			return teamsCreated;
		}

		private static Color StringToColor(string colorString)
		{
			// Expects at least three comma-separated 0–255 numbers: "255,128,0" gives (1, 0.502,
			// 0). Extra parts are ignored, and fewer than three throw IndexOutOfRangeException.
			string[] colorParts = colorString.Split(new char[1] { ',' });
			return new Color(float.Parse(colorParts[0]) / 255f, float.Parse(colorParts[1])/255f, float.Parse(colorParts[2]) / 255f);
		}

		private static string ColorToString(Color color)
		{
			// Scales each channel back to 0–255 without rounding, so (1, 0.5, 0) becomes
			// "255,127.5,0".
			return color.r*255 + "," + color.g*255 + "," + color.b*255; // Standard text to string here!
		}

		public void Delete()
		{
			// Targets "teams.txt" without a country suffix and the per-country files DoSave
			// writes.
			string resourcesPath = SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + SaveFile;
			string slotDirectory = Application.persistentDataPath + Path.AltDirectorySeparatorChar + SaveManager.CurrentSaveSubSlotPath();

			if(Directory.Exists(slotDirectory))
			{
				foreach(string filePath in Directory.GetFiles(slotDirectory, SaveFile + "*.txt"))
				{
					// For "teams42.txt" the suffix is "42". "teams.txt" gives an empty suffix and
					// other names give a non-number, so TryParse rejects them.
					string suffix = Path.GetFileNameWithoutExtension(filePath).Substring(SaveFile.Length);
					int countryId;

					// The extension is checked again because Directory.GetFiles with a
					// three-letter extension pattern can also match longer extensions.
					if(Path.GetExtension(filePath) == ".txt" && int.TryParse(suffix, out countryId))
					{
						File.Delete(filePath);
					}
				}
			}

			// The unsuffixed file is removed through FilesUtility, using a path relative to the
			// data path.
			if(System.IO.File.Exists(Application.persistentDataPath + Path.AltDirectorySeparatorChar + resourcesPath + ".txt"))
			{
				FilesUtility.DeleteFileAtDataPath(resourcesPath + ".txt");
			}
		}
	}
}

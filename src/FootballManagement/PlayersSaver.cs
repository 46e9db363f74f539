/*
 * Persists the game's players to XOR-keyed JSON save files and rebuilds them from those saves or
 * from the initial player data shipped as Unity resources. PlayersSaver owns a hash-keyed
 * dictionary of players: Add and the loaders fill it, IsDirty and Clean track changes, and DoSave
 * walks it, turning each player into nested dictionaries through SaveElement and writing only main
 * players who hold a signed contract with a club team. Loading goes through
 * LoadAndJsonDeserializePlayersDb, which reads the current save sub-slot's file, undoes the XOR,
 * and falls back to the resource files when the save is absent or not valid JSON. The field names
 * SaveElement writes are the ones the loader reads back, so the two must change together.
 */
using System.Collections.Generic;
using Utils;
using System.IO;
using MiniJSON;

namespace FootballManagement
{
	/// <summary>
	/// Holds the players in items, keyed by each item's HashCode. Load and LoadInitialConfig pass
	/// that same dictionary by reference to the loader, so the players read from disk are the ones
	/// DoSave later writes and IsDirty inspects.
	/// </summary>
	public class PlayersSaver : SmLoader, SmSaver, LoaderAndSaver
	{
		/// <summary>
		/// Single-character key for the XOR applied to save files: DoSave hands it to
		/// Json.SerializeSave and the loader hands it to FilesUtility.XOR, so both sides must use
		/// the same value or existing saves no longer decode to the JSON the loader expects.
		/// </summary>
		private const char XORValue = '&';
	
		
		/// <summary>
		/// Covers additions only: Add sets it when a new player enters the dictionary and Clean
		/// clears it. Changes to players already stored are seen through each item's own Dirty flag
		/// in IsDirty.
		/// </summary>
		private bool dirty = false;
		/// <summary>
		/// Players keyed by IItemHash.HashCode. Add ignores a key that is already present, and the
		/// loader skips any JSON entry whose id hash is already a key here.
		/// </summary>
		private Dictionary<int, IItemHash> items = new Dictionary<int, IItemHash>();

		/// <summary>
		/// GlobalConfSaveDirectory and SaveDirectory are relative folders set in the constructor.
		/// SaveFile is the file-name stem shared by save files, resource files and the prefix
		/// DeleteAllPlayersSaves matches. ItemName keys the player list in saved JSON, while the
		/// loader reads that list under the literal key "players", so the two only line up while
		/// ItemName keeps its constructor value.
		/// </summary>
		public string GlobalConfSaveDirectory { get; set; }
		public string SaveDirectory { get; set; }
		public string SaveFile { get; set; }
		public string ItemName { get; set; }
		/// <summary>
		/// Returns the items field itself rather than a copy, so a caller that edits it changes the
		/// saver's state directly.
		/// </summary>
		public Dictionary<int, IItemHash> ItemList { get { return items; } }
		/// <summary>
		/// Looks the player up by HashCode key and casts it; a missing key throws
		/// KeyNotFoundException and a stored item that is not a PlayerData throws
		/// InvalidCastException.
		/// </summary>
		public PlayerData GetItem(int index) { return (PlayerData)ItemList[index]; }
		
		/// <summary>
		/// The folders are joined with Path.AltDirectorySeparatorChar, which is '/', the separator
		/// Resources.Load paths use; for example SaveDirectory becomes "Conf/Management".
		/// </summary>
		public PlayersSaver()
		{
			GlobalConfSaveDirectory = "GlobalConf" + Path.AltDirectorySeparatorChar + "Management";
			SaveDirectory = "Conf" + Path.AltDirectorySeparatorChar + "Management";
			SaveFile = "players";
			ItemName = "players";
			
		}

		/// <summary>
		/// True when Add has inserted a player since the last Clean or when any stored player
		/// reports Dirty; the scan stops at the first dirty item. An empty dictionary with no
		/// additions gives false.
		/// </summary>
		public bool IsDirty()
		{
			
			if (dirty) 
				return true;

			foreach (KeyValuePair<int, IItemHash> keyValue in this.items)
			{
				if (keyValue.Value.Dirty)
					return true;
			}
			
			return false;
		}

		// Save
		
		public void DoSave(string basePath)
		{
			// The manager singleton supplies both the one-shot deletion request and the team
			// lookup used to decide which players qualify.
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			
			// On a deletion request every players file in the current sub-slot is removed first,
			// and the condition below then forces a rewrite even if nothing is dirty, so the slot
			// ends up holding only what this pass writes.
			if (manager.DeletePlayersOnSave)
			{
				DeleteAllPlayersSaves(basePath);
			}
			
			if (manager.DeletePlayersOnSave || IsDirty())
			{
				// Path stem relative to the persistent data path, basePath, then the current
				// sub-slot, then SaveFile; the league suffix and ".txt" are appended at write
				// time.
				string playersPath = basePath + Path.AltDirectorySeparatorChar + SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + SaveFile;
				// Both maps are keyed by league number: dictSaveItems gathers the serialized
				// players for each output file, and dictSaveFile records whether any of those
				// players forces that file to be rewritten.
				Dictionary<int, List<object> >	dictSaveItems = new Dictionary<int, List<object> >();
				Dictionary<int, bool>			dictSaveFile = new Dictionary<int, bool>();
				
				foreach (KeyValuePair<int, IItemHash> keyValue in ItemList)
				{
					IItemHash item = keyValue.Value;
					// Each player is serialized before the filtering below, starting with its id,
					// so the finished dictionary can be added to the output as soon as one
					// contract qualifies.
					Dictionary<string, object> itemToSave = new Dictionary<string, object>();
						
					itemToSave.Add("id", item.ID);
					SaveElement(ref itemToSave, item);
	
					if (itemToSave.Keys.Count > 1)
					{
						// The cast assumes every stored item is a PlayerData; any other item
						// throws InvalidCastException here.
						PlayerData player = (PlayerData)item;
						
						// Only players whose Type is Main are written; every other player is left
						// out of the file and, on load, comes back from the initial resources.
						if (player.Type == PlayerType.Main)
						{
							List<PlayerContractData.PlayerContractDataInfo> contracts = player.TeamsContracts;
						
							for (int i = 0; i < contracts.Count; ++i)
							{
								PlayerContractData.PlayerContractDataInfo contract = contracts[i];
								// Only signed contracts count, and the loop runs over all of the
								// player's contracts, so a player with several signed club
								// contracts reaches the add step more than once.
								if (contract.phase == ContractPhase.Signed)
								{
									// The lookup is allowed to load the teams asset. A team whose
									// data still has not been loaded is skipped, and so is any
									// team whose macro type is not Club, so a main player whose
									// signed contracts are all with such teams is not saved.
									Team contractTeam = manager.GetTeamById(contract.contractorId, TeamNotFoundReaction.LoadTeamsAsset);
									
									if (contractTeam.DataHaveBeenLoaded)
									{
										if (contractTeam.Data.MacroType != TeamMacroType.Club)
											continue;

										// Every qualifying player goes under league key 0, so all
										// of them land in one list and therefore in one file named
										// after SaveFile with no league suffix.
										int key = 0;
										if (!dictSaveItems.ContainsKey(key))
										{
											dictSaveItems.Add(key, new List<object>());
											dictSaveFile.Add(key, false);
										}
										else
										{
											// Avoid the save of loaded players that have transfered
											bool alreadySaved = false;
											// The list already exists here, so it is scanned for
											// an entry carrying this player's id before adding,
											// which is how a second qualifying contract of the
											// same player is meant to be skipped.
											for (int j = 0; j < dictSaveItems[key].Count; ++j)
											{
												Dictionary<string, object> aux = dictSaveItems[key][j] as Dictionary<string, object>;
												if (aux["id"] == item.ID)
												{
													alreadySaved = true;
													break;
												}
											}
											
											if (alreadySaved)
											{
												continue;
											}
										}
										
										// The file is marked for rewriting when deletion was
										// requested or when any player added to it is dirty.
										// Unchanged players still go into the list, so a rewritten
										// file always holds every qualifying player, not just the
										// changed ones.
										dictSaveItems[key].Add(itemToSave);
										if (manager.DeletePlayersOnSave || player.Dirty)
											dictSaveFile[key] = true;
									} 
								}
							}
						}
					}
				}
				
				foreach (KeyValuePair<int, List<object> >	kv in dictSaveItems)
				{
					// A file is written when one of its players forced it or when DataScopeTracker
					// reports that league's players dirty, and the tracker flag is reset so the
					// next save does not rewrite it again for the same reason.
					if (dictSaveFile[kv.Key] || DataScopeTracker.Instance.LeaguePlayersAreDirty(kv.Key))
					{
						DataScopeTracker.Instance.SetLeaguePlayersNotDirty(kv.Key);
						
						Dictionary<string, object> json = new Dictionary<string, object>();
						List<object> items = kv.Value;
						
						string leagueId;
						
						// League 0 maps to an empty suffix, giving the JSON id "players" and the
						// file "players.txt"; a league 12 would give "players12" and
						// "players12.txt".
						if (kv.Key == 0)
						{
							leagueId = string.Empty;
						}
						else
						{
							leagueId = "" + kv.Key;
						}
						
						json.Add("id", ItemName + leagueId);
						// The top level holds an id, the version "1" and the player list under
						// ItemName; the loader reads only the list.
						json.Add("version", "1");
						json.Add(ItemName, items);
						
						// The sub-slot directory is created on demand, since a fresh slot may not
						// have one yet and the serializer writes straight into it.
						if (!FilesUtility.ExistDirectoryAtDataPath(basePath + Path.AltDirectorySeparatorChar + SaveManager.CurrentSaveSubSlotPath()))
						{
							FilesUtility.MakeDirectoryAtDataPath(basePath + Path.AltDirectorySeparatorChar + SaveManager.CurrentSaveSubSlotPath());
						}
						
						// The file lands under the persistent data path at
						// basePath/subslot/players plus the league suffix and ".txt", XORed with
						// XORValue.
						Json.SerializeSave(json, FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + playersPath + leagueId + ".txt", XORValue);
						json = null;
					}
				}
				
				// Runs only when this branch is taken, and it clears the saver's flag and every
				// stored player's Dirty flag, including players that were not written, such as CPU
				// players.
				Clean();
			}

			// The deletion request is one-shot: it is reset whether or not anything was written.
			manager.DeletePlayersOnSave = false;
		}

		/// <summary>
		/// Removes every file in basePath/subslot whose name starts with SaveFile, for example
		/// "players.txt" and "players12.txt". Entries that are directories are skipped, and nothing
		/// happens when the directory does not exist.
		/// </summary>
		private void DeleteAllPlayersSaves(string basePath)
		{
			string filename = SaveFile;
			string directory = basePath + Path.AltDirectorySeparatorChar + SaveManager.CurrentSaveSubSlotPath();

			if (FilesUtility.ExistDirectoryAtDataPath(directory))
			{
				string[] files = FilesUtility.GetDirectoryFiles(directory);

				foreach (string file in files)
				{
					if (Directory.Exists(file))
						continue;

					FileInfo fileInfo = new FileInfo(file);

					// The length check keeps Substring from throwing on names shorter than the
					// prefix; string.Equals is ordinal and case-sensitive, so a file named
					// "Players.txt" is kept.
					if (fileInfo.Name.Length >= filename.Length && fileInfo.Name.Substring(0, filename.Length).Equals(filename))
						fileInfo.Delete();
				}
			}
		}
		
		/// <summary>
		/// Resets the saver's own flag and then every stored item's flag, so IsDirty returns false
		/// until the next Add or the next change to a player.
		/// </summary>
		public void Clean()
		{
			this.dirty = false;

			foreach (KeyValuePair<int, IItemHash> keyValue in this.items)
			{
				keyValue.Value.Clean();
			} 
		}
		
		/// <summary>
		/// Checks by HashCode key, the same key Add inserts under.
		/// </summary>
		public bool Exists(int itemHash)
		{
			return items.ContainsKey(itemHash);
		}
		
		/// <summary>
		/// A duplicate HashCode is ignored without replacing the stored item, and only a real
		/// insertion marks the saver dirty.
		/// </summary>
		public void Add(IItemHash item)
		{
			if (Exists(item.HashCode))
				return;
			
			items.Add(item.HashCode, item);
			dirty = true;
		}
		
		/// <summary>
		/// Adds name, surname and shirt number only for CPU players; for any other type the
		/// dictionary is left untouched. The index is the HashCode key, so an absent key throws,
		/// and Dictionary.Add throws if any of these keys is already in itemToSave.
		/// </summary>
		public void GlobalSave(ref Dictionary<string, object> itemToSave, int index)
		{
			PlayerData item = (PlayerData)ItemList[index];
			
			if (item.Type == PlayerType.CPU)
			{
				itemToSave.Add("name", item.Name);
				itemToSave.Add("surname", item.Surname);
				itemToSave.Add("shirtNum", item.ShirtNum);
			}
		}
		
		/// <summary>
		/// Flattens one player into JSON-ready values. Base fields, contracts and agent data are
		/// written for every player, while the large block of stats, skills, inventory and history
		/// is written only for non-CPU players; the loader treats all of those blocks as optional
		/// keys. Most enums and numbers are written as text through ToString.
		/// </summary>
		public static void SaveElement(ref Dictionary<string, object> itemToSave, IItemHash player)
		{
			PlayerData playerData = (PlayerData)player;

			// Enums are stored by member name and turned back with Enum.Parse on load, so renaming
			// an enum member makes older saves throw when they are read.
			itemToSave.Add("type", playerData.Type.ToString());
			itemToSave.Add("name", playerData.Name);
			itemToSave.Add("surname", playerData.Surname);
			itemToSave.Add("shirtNum", playerData.ShirtNum);
			itemToSave.Add("countryId", playerData.CountryId.ToString());
			itemToSave.Add("role", playerData.Role.ToString());
			
			List<object> contractsList = new List<object>();
			List<PlayerContractData.PlayerContractDataInfo> contracts = playerData.TeamsContracts;
			
			// Each contract becomes its own dictionary. Its id is written, but the loader rebuilds
			// contract ids from the player id and the contract's position instead of reading this
			// value.
			for (int i = 0; i < contracts.Count; ++i)
			{
				PlayerContractData.PlayerContractDataInfo contract = contracts[i];
				
				Dictionary<string, object> contractAux = new Dictionary<string, object>();
				
				contractAux.Add("id", contract.id);
				contractAux.Add("playerId", contract.playerId.ToString());
				contractAux.Add("contractorId", contract.contractorId.teamId.ToString());
				contractAux.Add("contractorCountryId", contract.contractorId.countryId.ToString());
				contractAux.Add("matchMoney", contract.matchMoney.ToString());
				contractAux.Add("goalMoney", contract.goalMoney.ToString());
				// Bonus money is written only when positive and the loader treats an absent key as
				// 0, so a stored -5 and a stored 0 both come back as 0.
				if (contract.manOfTheMatchMoney > 0)
				{
					contractAux.Add("motmMoney", contract.manOfTheMatchMoney.ToString());
				}
				
				if (contract.assistMoney > 0)
				{
					// The key is spelled "assisMoney" on both the save and load sides; renaming it
					// here alone would make every assist bonus load as 0.
					contractAux.Add("assisMoney", contract.assistMoney.ToString());
				}

				contractAux.Add("condition", contract.condition.ToString());
				contractAux.Add("phase", contract.phase.ToString());
				
				contractAux.Add("relation", contract.relation.ToString());

				contractAux.Add("auxiliaryRelation", contract.auxiliaryRelation.ToString());
				contractAux.Add("auxiliaryRelation2", contract.auxiliaryRelation2.ToString());

				contractAux.Add("captain", contract.captain.ToString());
				
				// Only a true value is written; the loader defaults an absent key to false.
				if (contract.renegotiable)
					contractAux.Add("renegotiable", contract.renegotiable.ToString());
				
				contractsList.Add(contractAux);
			}
			
			// The agent negotiation fields are written together, and only when a negotiating team
			// is set (team id not 0). When they are absent the loader gives end week (0, 0), team
			// (0, 0) and start league 0.
			if (playerData.AgentNegotiationTeamId.teamId != 0)
			{
				itemToSave.Add("agentNegotiationEndYear", playerData.AgentNegotiationEndTime.year.ToString());
				itemToSave.Add("agentNegotiationEndWeek", playerData.AgentNegotiationEndTime.week.ToString());
				itemToSave.Add("agentNegotiationTeamId", playerData.AgentNegotiationTeamId.teamId.ToString());
				itemToSave.Add("agentNegotiationTeamCountryId", playerData.AgentNegotiationTeamId.countryId.ToString());
				itemToSave.Add("agentNegotiationStartLeagueId", playerData.AgentNegotiationStartLeagueId.ToString());
			}
			
			// Omitted when empty; the loader starts every player with an empty offer list either
			// way.
			if (playerData.AgentNegotiatedOffers.Count != 0)
			{
				List<TeamId> list = playerData.AgentNegotiatedOffers;
				List<object> jsonList = new List<object>();
				
				for (int j = 0; j < list.Count; ++j)
				{
					TeamId t = list[j];
					Dictionary<string, object> jsonElem = new Dictionary<string, object>();
					jsonElem.Add("teamId", t.teamId.ToString());
					jsonElem.Add("teamCountryId", t.countryId.ToString());
					jsonList.Add(jsonElem);
				}
				
				itemToSave.Add("agentOffers", jsonList);
			}

			itemToSave.Add("teamsContracts", contractsList);
			
			// Everything from here on is written only for non-CPU players, so a CPU player's entry
			// ends with its contracts and agent data.
			if (playerData.Type != PlayerType.CPU)
			{
				// Stats are stored as raw numbers. When the loader finds no stats block at all it
				// starts the player with energy 100, happiness 100 and sponsors relation 100
				// instead.
				Dictionary<string, object> stats = new Dictionary<string, object>();
				stats.Add("age", playerData.Stats.age);
				stats.Add("xp", playerData.Stats.xp);
				stats.Add("happiness", playerData.Stats.happiness);
				stats.Add("sponsorsRelation", playerData.Stats.sponsorsRelation);
				stats.Add("girlfriendRelation", playerData.Stats.girlfriendRelation);
				stats.Add("money", playerData.Stats.money);
				stats.Add("gold", playerData.Stats.gold);
				stats.Add("energy", playerData.Stats.energy);
				stats.Add("credits", playerData.Stats.credits);
				stats.Add("injuryLevel", playerData.Stats.injuryLevel);
				

				itemToSave.Add("stats", stats);

				Dictionary<string, object> footballSkills = new Dictionary<string, object>();
				footballSkills.Add("power", playerData.FootballSkills.power);
				footballSkills.Add("control", playerData.FootballSkills.control);
				footballSkills.Add("technique", playerData.FootballSkills.technique);
				footballSkills.Add("endurance", playerData.FootballSkills.endurance);
				footballSkills.Add("vision", playerData.FootballSkills.vision);
				footballSkills.Add("powerFeat", playerData.FootballSkills.powerFeat);
				footballSkills.Add("controlFeat", playerData.FootballSkills.controlFeat);
				footballSkills.Add("techniqueFeat", playerData.FootballSkills.techniqueFeat);
				footballSkills.Add("enduranceFeat", playerData.FootballSkills.enduranceFeat);
				footballSkills.Add("visionFeat", playerData.FootballSkills.visionFeat);
				
				itemToSave.Add("footballSkills", footballSkills);
				
				Dictionary<string, object> skillsTrainLevel = new Dictionary<string, object>();
				// Train levels are keyed by skill name in the JSON and indexed by the integer
				// Skill.GetType gives for that name in the array, so the file does not depend on
				// that index order; the loader writes them back into a ten-slot array the same
				// way.
				skillsTrainLevel.Add("power", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("power")]);
				skillsTrainLevel.Add("control", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("control")]);
				skillsTrainLevel.Add("technique", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("technique")]);
				skillsTrainLevel.Add("endurance", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("endurance")]);
				skillsTrainLevel.Add("vision", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("vision")]);
				skillsTrainLevel.Add("powerFeat", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("powerFeat")]);
				skillsTrainLevel.Add("controlFeat", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("controlFeat")]);
				skillsTrainLevel.Add("techniqueFeat", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("techniqueFeat")]);
				skillsTrainLevel.Add("enduranceFeat", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("enduranceFeat")]);
				skillsTrainLevel.Add("visionFeat", playerData.SkillsTrainLevel[(int)Utils.Skill.GetType("visionFeat")]);
				
				itemToSave.Add("skillsTrainLevel", skillsTrainLevel);
				
				// completed trainings
				
				List<string> completedTraingsData = new List<string>();
				// Training ids are written as strings and parsed back to int on load.
				List<int> completedTrainings = playerData.CompletedTrainings;
				
				for(int i= 0; i< completedTrainings.Count; ++i)
				{
					completedTraingsData.Add(completedTrainings[i].ToString());
				}
				
				itemToSave.Add("completedTrainings",completedTraingsData);

				// The number of challenge levels goes under the key "currentChallengeNumLev", the
				// key the loader reads; without it the loader assumes 1 level.
				itemToSave.Add("currentChallenge", playerData.CurrentChallenge.ToString());
				itemToSave.Add("currentChallengeNumLev", playerData.CurrentChallengeNumLevels.ToString());
				itemToSave.Add("currentChallengeLevel", playerData.CurrentChallengeLevel.ToString());
				itemToSave.Add("currentChallengePrize", playerData.CurrentChallengePrize.ToString());

				// The loader reads "personalcoach" with this lower-case spelling, so the key must
				// stay in step on both sides.
				Dictionary<string, object> staff = new Dictionary<string, object>();
				staff.Add("physiotherapist", playerData.Staff.physiotherapistLevel);
				staff.Add("personalTrainer", playerData.Staff.personalTrainerLevel);
				staff.Add("personalcoach", playerData.Staff.personalCoachLevel);
				staff.Add("pressAgent", playerData.Staff.pressAgentLevel);
				staff.Add("mentor", playerData.Staff.mentorLevel);
				staff.Add("personalCoachRank", playerData.Staff.personalCoachRank);
				staff.Add("personalTrainerRank", playerData.Staff.personalTrainerRank);
				

				itemToSave.Add("staff", staff);
				
				Dictionary<string, object> look = new Dictionary<string, object>();
				// Colours are encoded with NGUIText.EncodeColor and restored with
				// NGUIText.ParseColor. The string look fields are written only when not null, and
				// the loader leaves them unset when absent, while height and muscles are always
				// written and always required on load.
				look.Add("eyesColor", NGUIText.EncodeColor(playerData.Look.eyesColor));
				look.Add("hairColor", NGUIText.EncodeColor(playerData.Look.hairColor));
				
				if (playerData.Look.skinColor != null) look.Add("skinColor", playerData.Look.skinColor);
				if (playerData.Look.eyesType != null) look.Add("eyesType", playerData.Look.eyesType);
				if (playerData.Look.jawType != null) look.Add("jawType", playerData.Look.jawType);
				if (playerData.Look.noseType != null) look.Add("noseType", playerData.Look.noseType);
				if (playerData.Look.hairStyle != null) look.Add("hairStyle", playerData.Look.hairStyle);
				
				look.Add("height", playerData.Look.height);
				look.Add("muscles", playerData.Look.muscles);
				
				itemToSave.Add("look", look);
				
				Dictionary<string, object> effects = new Dictionary<string, object>();
				// Stored as the bool's text, "True" or "False", which bool.Parse accepts on load.
				effects.Add("iceSpray", playerData.Effects.iceSpray.ToString());				
				itemToSave.Add("effects", effects);
				
				List<string> itemsIds = new List<string>();
				List<int> itemsIdsList = new List<int>();
				// The player fills fresh id lists for items and sponsors, which are written as
				// strings; the loader reads this flat "itemsIds" form in preference to the older
				// per-item "items" form.
				playerData.GetItemsIds(ref itemsIdsList);
				
				for (int i = 0; i < itemsIdsList.Count; ++i)
				{
					itemsIds.Add(itemsIdsList[i].ToString());
				};

				itemToSave.Add("itemsIds", itemsIds);
				
				List<string> sponsorsIds = new List<string>();
				List<int> sponsorsIdsList = new List<int>();
				playerData.GetSponsorsIds(ref sponsorsIdsList);
				
				for (int i = 0; i < sponsorsIdsList.Count; ++i)
				{
					sponsorsIds.Add(sponsorsIdsList[i].ToString());
				};
				
				itemToSave.Add("sponsorsIds", sponsorsIds);
				
				// inventory items
				List<string> inventoryItemsIds = new List<string>();
				// The inventory list is written together with inventorySize below; the loader
				// reads the list only when inventorySize is present, so the two must always be
				// written together.
				for (int i = 0; i < playerData.InventoryItemsIds.Count; i++)
				{
					inventoryItemsIds.Add(playerData.InventoryItemsIds[i].ToString());
				} ;
				itemToSave.Add("inventoryItemsIds", inventoryItemsIds);

				//  inventory size 
				itemToSave.Add("inventorySize", playerData.InventorySize);							

				// consumables
				Dictionary<string, object> consumables = new Dictionary<string, object>();
				// Consumables are grouped by type: each ConsumableType name maps to a list of
				// records with id, owned count, uses left and equipped flag, all four of which the
				// loader requires.
				Dictionary<ConsumableType, List<PlayerConsumable>> dataConsumables = new Dictionary<ConsumableType, List<PlayerConsumable>>();
				playerData.GetConsumables(ref dataConsumables);

				foreach (KeyValuePair<ConsumableType, List<PlayerConsumable>> keyValue in dataConsumables)
				{
					// aux list to save
					List<System.Object> list = new List<System.Object>();
					for (int i = 0; i < keyValue.Value.Count; ++i)
					{
						// Each item to save 
						Dictionary<string, object> itemData = new Dictionary<string, object>();
						itemData.Add ("id", keyValue.Value[i].id);
						itemData.Add ("numOwned", keyValue.Value[i].numOwned);
						itemData.Add ("numUsesLeft", keyValue.Value[i].numUsesLeft);
						itemData.Add ("equipped", keyValue.Value[i].equipped);
						list.Add(itemData);
					}
					consumables.Add(keyValue.Key.ToString(), list);
				}
				itemToSave.Add("consumables", consumables);

				// player statistics
				Dictionary<string, object> playerStatistics = new Dictionary<string, object>();

				// Every GameModeCategory value is tried and only categories the player has
				// statistics for are written, keyed by the category name. oldAverageVote goes
				// under the key "oldMinVote", which is the key the loader reads.
				foreach (GameModeCategory category in System.Enum.GetValues(typeof(GameModeCategory)))
				{
					if (playerData.HasStatistics(category))
					{
						PlayerCategoryStatistics categoryStatistics = playerData.GetStatistics(category);
						Dictionary<string, object> categoryStatisticsData = new Dictionary<string, object>();
						
						categoryStatisticsData.Add("category", categoryStatistics.category.ToString());
						categoryStatisticsData.Add("caps", categoryStatistics.caps.ToString());
						categoryStatisticsData.Add("goals", categoryStatistics.goals.ToString());
						categoryStatisticsData.Add("triples", categoryStatistics.triples.ToString());
						categoryStatisticsData.Add("passes", categoryStatistics.passes.ToString());
						categoryStatisticsData.Add("assists", categoryStatistics.assists.ToString());
						categoryStatisticsData.Add("tackles", categoryStatistics.tackles.ToString());
						categoryStatisticsData.Add("manOfTheMatch", categoryStatistics.manOfTheMatch.ToString());
						categoryStatisticsData.Add("goalDistance", categoryStatistics.goalDistance.ToString());
						categoryStatisticsData.Add("passDistance", categoryStatistics.passDistance.ToString());
						categoryStatisticsData.Add("totVotes", categoryStatistics.totVotes.ToString());
						categoryStatisticsData.Add("numVotes", categoryStatistics.numVotes.ToString());
						categoryStatisticsData.Add("oldMinVote", categoryStatistics.oldAverageVote.ToString());

						playerStatistics.Add(category.ToString(), categoryStatisticsData);
					}
				}

				itemToSave.Add("statistics", playerStatistics);
				
				
				// clubs years statistics
				ManagementDataManager manager = ManagementDataManager.GetInstance();
				List<object> yearsStats = new List<object>();
				// Years are requested from 1 up to the current calendar year plus one, stopping at
				// the first year with no list, so the JSON holds one inner list per year by
				// position. For example, with current year 3 it asks for years 1 to 4, and if year
				// 2 returns null only year 1 is written.
				for (int yearA = 1; yearA <= manager.selectedGame.CurrentCalendarTime.year + 1; ++yearA)
				{
					List<PlayerInTeamYearStatistics> yearStatistics = playerData.GetClubYearStatistics(yearA);
					if (yearStatistics == null)
						break;
					
					List<object> playerStats = new List<object>();
					// The inner list is added before it is filled, so a year whose statistics list
					// is empty still takes its position in the output.
					yearsStats.Add(playerStats);
					
					for (int i = 0; i < yearStatistics.Count; ++i)
					{
						PlayerInTeamYearStatistics p = yearStatistics[i];
						Dictionary<string, object> aux = new Dictionary<string, object>();
						aux.Add("year", p.year);
						aux.Add("teamId", p.teamId.teamId);
						aux.Add("teamCountryId", p.teamId.countryId);
						aux.Add("caps", p.caps);
						aux.Add("goals", p.goals);
						aux.Add("assists", p.assists);
						aux.Add("manOfTheMatch", p.manOfTheMatch);
						
						playerStats.Add(aux);
					}
				}
				
				itemToSave.Add("clubsYearsStatistics", yearsStats);

				// competitions statistics
				List<object> competitions = new List<object>();
				// One record per competition result, with the team split into team id and country
				// id as everywhere else in the file.
				List<PlayerCompetitionStatistics> competitionsData = playerData.GetCompetitionsStatistics();
				
				for (int i = 0; i < competitionsData.Count; ++i)
				{
					PlayerCompetitionStatistics c = competitionsData[i];
					Dictionary<string, object> aux = new Dictionary<string, object>();
					aux.Add("competitionId", c.competitionId);
					aux.Add("year", c.year);
					aux.Add("teamId", c.teamId.teamId);
					aux.Add("teamCountryId", c.teamId.countryId);
					aux.Add("ranking", c.ranking);
					
					competitions.Add(aux);
				}
				
				itemToSave.Add("competitionsStatistics", competitions);

				// sanctions
				Dictionary<string, object> sanctions = new Dictionary<string, object>();
				Dictionary<int, ConfederationSanction> sanctionsData = new Dictionary<int, ConfederationSanction>();
				playerData.GetConfederationsSanctions(ref sanctionsData);
				
				// Entries are keyed by the dictionary key's text; the loader parses that key as
				// the confederation id and does not read the confederationId field stored inside.
				foreach (KeyValuePair<int, ConfederationSanction> keyValue in sanctionsData)
				{
					Dictionary<string, object> data = new Dictionary<string, object>();
					data.Add("confederationId", keyValue.Value.confederationId);
					data.Add("confederationType", keyValue.Value.confederationType);
					data.Add("disqualifications", keyValue.Value.disqualifications);
					data.Add("yellowCards", keyValue.Value.yellowCards);
					data.Add("recidivism", keyValue.Value.recidivism);

					sanctions.Add(keyValue.Key.ToString(), data);
				}

				itemToSave.Add("sanctions", sanctions);
				
				// negotiating leagues
				itemToSave.Add("negotiatingLeagues", playerData.NegotiatingLeagues);

				//out of scope comp insts
				List<object> compInsts = new List<object>();
				for (int i = 0; i < playerData.OutOfScopeCompInsts.Count; ++i)
				{
					CompetitionInstanceId compInst = playerData.OutOfScopeCompInsts[i];
					Dictionary<string, object> aux = new Dictionary<string, object>();
					aux.Add("competitionId", compInst.competitionId);
					aux.Add("year", compInst.year);
					
					compInsts.Add(aux);
				}
				
				itemToSave.Add("outOfScopeCompInsts", compInsts);
				
				itemToSave.Add("negotiations", playerData.AvailableNegotiations);
				
				itemToSave.Add("friendlyMatchEnabled", playerData.FriendlyMatchEnabled.ToString());
			}
		}
		
		// Load
		public List<PlayerData> Load(string databaseId)
		{
			// all items: the saved ones, then the initial ones that the save does not hold (DoSave
			// writes only the main players)
			List<PlayerData> players = LoadAndJsonDeserializePlayersDb(databaseId, ref items);
			// With no save file, the first call falls back to the resources and adds every initial
			// player, so this second call finds them all present and adds nothing.
			players.AddRange(LoadInitialConfig(databaseId));
			return players;
		}
		
		/// <summary>
		/// Forces the resource path even when a save exists, and still skips ids already in items,
		/// so after a save has been loaded it contributes only the players that save did not hold.
		/// </summary>
		public List<PlayerData> LoadInitialConfig(string databaseId)
		{
			// only initial config info
			return LoadAndJsonDeserializePlayersDb(databaseId, ref items, true);
		}
		
		public List<string> LoadIds(string databaseId)
        {
			List<string> ids = new List<string>();
            string content = null;

			// Try loading from resources
			string resourceName = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile + Path.AltDirectorySeparatorChar + SaveFile + databaseId;
			object o = UnityEngine.Resources.Load(resourceName);
			
			// have been no initial data between the resource, it changes the path
			if (o == null)
			{
				string resourceName2 = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile + Path.AltDirectorySeparatorChar + "autogenerated" + Path.AltDirectorySeparatorChar + SaveFile + databaseId; 
				o = UnityEngine.Resources.Load(resourceName2);
			}
			
			if (o != null)
			{
				UnityEngine.TextAsset txtAsset = (UnityEngine.TextAsset)o;
				o = null;
				content = txtAsset.text;
				// The text is copied out before the asset is unloaded, so content stays usable
				// afterwards.
				UnityEngine.Resources.UnloadAsset(txtAsset);
				txtAsset = null;
			}
			

			Dictionary<string, object> json = Json.Deserialize(content) as Dictionary<string, object>;				
			List<object> jsonList = (List<object>)json["players"];

			for (int i = 0; i < jsonList.Count; i++)
            {
				Dictionary<string, object> jsonElem = jsonList[i] as Dictionary<string, object>;
				// Ids are taken as text, so numeric ids come back as their string form; duplicates
				// are kept as they appear.
				string id = jsonElem["id"].ToString();
				ids.Add(id);
			}
            return ids;
        }
		
		// MultiDB loading methods, used in club compositions
		public List<PlayerData> LoadAndJsonDeserializePlayersDbs(List<string> databaseIds, ref Dictionary<int, IItemHash> playersListToAppendTo)
		{
			List<PlayerData> mergedPlayers = new List<PlayerData>();
			
			for (int i = 0; i < databaseIds.Count; i++)
			{
				string databaseId = databaseIds[i];
				
				List<PlayerData> playersList = LoadAndJsonDeserializePlayersDb(databaseId,
					                                                           ref playersListToAppendTo);
				mergedPlayers.AddRange(playersList);
			}
			
			return mergedPlayers;
		}
		
		/// <summary>
		/// Reads one save file, or without one the initial players, and builds PlayerData for ids not
		/// yet in the target dictionary. Each new player is added to that dictionary and also returned.
		/// </summary>
		public List<PlayerData> LoadAndJsonDeserializePlayersDb(string databaseId, ref Dictionary<int, IItemHash> playersListToAppendTo, bool forceInitialConfig=false)
		{
			string filePath;
			
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			
			// The old scheme names the save file by the integer string.GetHashCode returns for the
			// database id rather than by the id itself; both paths are relative to the current
			// save sub-slot.
			if (manager.UseOldPlayersLoading)
			{
				filePath = SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + SaveFile + databaseId.GetHashCode();
			}
			else
			{
				filePath = SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + SaveFile + databaseId;
			}
			
			string content = null;
			char[] data = null;
			
			// Try loading from savegap
			if (!forceInitialConfig)
			{
				data = FilesUtility.ReadFromDataPathToChar (filePath + ".txt");
			}
			if (data != null)
			{
				// The XOR is undone before validation. A missing file or invalid JSON falls back to
				// the initial players below rather than throwing.
				data = FilesUtility.XOR (data, XORValue);
				content = new string (data);
				data = null;
			}
			
			// Without a save, the initial season's players are read from the resources (the
			// autogenerated file second).
			if (content == null || !FilesUtility.ValidateJson(content))
			{
				string resourcesDir = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile + Path.AltDirectorySeparatorChar;
				UnityEngine.TextAsset initial = (UnityEngine.TextAsset)(UnityEngine.Resources.Load(resourcesDir + SaveFile + databaseId)
					?? UnityEngine.Resources.Load(resourcesDir + "autogenerated" + Path.AltDirectorySeparatorChar + SaveFile + databaseId));
				// if fails, no players are loaded
				if (initial == null)
				{
					// empty players list
					return new List<PlayerData> ();
				}
				content = initial.text;
			}
			bool multiLang = true;
			// Common for player initial seasons and player savegames
			List<PlayerData.PlayerDataInfo> dataList = new List<PlayerData.PlayerDataInfo>();

			Dictionary<string, object> json = Json.Deserialize(content) as Dictionary<string, object>;				
			// The list key is the literal "players" in both save files and resources; a document
			// without it throws KeyNotFoundException.
			List<object> jsonList = (List<object>)json["players"];

			for (int i = 0; i < jsonList.Count; i++)
			{
				Dictionary<string, object> jsonElem = jsonList [i] as Dictionary<string, object>;
				string playerData_id = jsonElem["id"].ToString();

				// load only if the player isn't loaded
				if (playersListToAppendTo.ContainsKey(playerData_id.GetHashCode()))
					continue;

				PlayerData.PlayerDataInfo playerData = new PlayerData.PlayerDataInfo();
				playerData.id = playerData_id;
				playerData.itemsIds = new List<PurchasedPlayerItem>();
				playerData.sponsorsIds = new List<int>();
				// The item, sponsor and consumable collections start empty so later code can
				// append without null checks; most other collections are created only when their
				// key is present.
				playerData.consumables = new Dictionary<ConsumableType, List<PlayerConsumable>>();

				// player statistics init values.
				if (!jsonElem.ContainsKey("stats"))
				{
					playerData.stats = new PlayerStats ();
					playerData.stats.energy = 100.0f;
					playerData.stats.happiness = 100;
					playerData.stats.sponsorsRelation = 100f;
				}

				// player effects
				if (!jsonElem.ContainsKey("effects"))
				{
					playerData.effects = new PlayerEffects();
					playerData.effects.iceSpray = false;
				}

				// Enum.Parse accepts the member name SaveElement wrote and also a numeric string;
				// an unknown name throws ArgumentException.
				playerData.type = (PlayerType)(int) System.Enum.Parse (typeof(PlayerType), jsonElem["type"].ToString());
				playerData.name = jsonElem["name"].ToString();
				playerData.surname = jsonElem["surname"].ToString();
				// Scalars are read through ToString and then parsed, so a value stored either as a
				// JSON string or as a JSON number is accepted.
				playerData.shirtNum = int.Parse(jsonElem["shirtNum"].ToString());
				
				if (multiLang)
					playerData.countryId = int.Parse(jsonElem["countryId"].ToString());
				else
					playerData.countryId = (jsonElem["countryId"].ToString()).GetHashCode();

				playerData.role = (PlayerMacroRole)(int) System.Enum.Parse (typeof(PlayerMacroRole), jsonElem["role"].ToString());
				

				// data that must be loaded only when you are loading a game, not at the main menu
				if (jsonElem.ContainsKey("stats"))
				{
					PlayerStats stats = new PlayerStats();
					IDictionary<string, object> statsElem = (IDictionary<string, object>)jsonElem["stats"];
					// Inside the stats block every key except girlfriendRelation is required; a
					// missing one throws KeyNotFoundException.
					stats.age = int.Parse(statsElem["age"].ToString());
					stats.xp = int.Parse(statsElem["xp"].ToString());
					stats.happiness = int.Parse(statsElem["happiness"].ToString());
					stats.sponsorsRelation = float.Parse(statsElem["sponsorsRelation"].ToString());
					
					if (statsElem.ContainsKey("girlfriendRelation"))
						stats.girlfriendRelation = float.Parse(statsElem["girlfriendRelation"].ToString());
					else
						stats.girlfriendRelation = 0.0f;
					
					stats.money = int.Parse(statsElem["money"].ToString());
					stats.gold = int.Parse(statsElem["gold"].ToString());
					stats.energy = float.Parse(statsElem["energy"].ToString());
					stats.credits = int.Parse(statsElem["credits"].ToString());
					stats.injuryLevel = int.Parse(statsElem["injuryLevel"].ToString());
					
					playerData.stats = stats;
				}
				
				if (jsonElem.ContainsKey("footballSkills"))
				{
					FootballSkillsData footballSkills = new FootballSkillsData();
					IDictionary<string, object> footballSkillsElem = (IDictionary<string, object>)jsonElem["footballSkills"];
					footballSkills.power = int.Parse(footballSkillsElem["power"].ToString());
					footballSkills.control = int.Parse(footballSkillsElem["control"].ToString());
					footballSkills.technique = int.Parse(footballSkillsElem["technique"].ToString());
					footballSkills.endurance = int.Parse(footballSkillsElem["endurance"].ToString());
					footballSkills.vision = int.Parse(footballSkillsElem["vision"].ToString());
					footballSkills.powerFeat = int.Parse(footballSkillsElem["powerFeat"].ToString());
					footballSkills.controlFeat = int.Parse(footballSkillsElem["controlFeat"].ToString());
					footballSkills.techniqueFeat = int.Parse(footballSkillsElem["techniqueFeat"].ToString());
					footballSkills.enduranceFeat = int.Parse(footballSkillsElem["enduranceFeat"].ToString());
					footballSkills.visionFeat = int.Parse(footballSkillsElem["visionFeat"].ToString());
					
					playerData.footballSkills = footballSkills;
				}
			
				if (jsonElem.ContainsKey("skillsTrainLevel"))
				{
					// The array holds exactly ten slots for the ten skill names below, so each
					// index Skill.GetType yields must fall in 0 to 9 or the assignment throws
					// IndexOutOfRangeException.
					playerData.skillsTrainLevel = new int[10];

					IDictionary<string, object> skillsTrainLevelElem = (IDictionary<string, object>)jsonElem["skillsTrainLevel"];
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("power")] = int.Parse(skillsTrainLevelElem["power"].ToString());
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("control")] = int.Parse(skillsTrainLevelElem["control"].ToString());
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("technique")] = int.Parse(skillsTrainLevelElem["technique"].ToString());
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("endurance")] = int.Parse(skillsTrainLevelElem["endurance"].ToString());
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("vision")] = int.Parse(skillsTrainLevelElem["vision"].ToString());
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("powerFeat")] = int.Parse(skillsTrainLevelElem["powerFeat"].ToString());
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("controlFeat")] = int.Parse(skillsTrainLevelElem["controlFeat"].ToString());
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("techniqueFeat")] = int.Parse(skillsTrainLevelElem["techniqueFeat"].ToString());
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("enduranceFeat")] = int.Parse(skillsTrainLevelElem["enduranceFeat"].ToString());
					playerData.skillsTrainLevel[(int)Utils.Skill.GetType("visionFeat")] = int.Parse(skillsTrainLevelElem["visionFeat"].ToString());
				}
				
				// completed trainngs
				
				if (jsonElem.ContainsKey("completedTrainings"))
				{
					playerData.completedTrainings = new List<int>();
					List<object> completedTrainings = (List<object>)jsonElem["completedTrainings"];
					
					for (int j = 0; j < completedTrainings.Count; j++)
					{
						playerData.completedTrainings.Add(int.Parse(completedTrainings[j].ToString()));
					}
				}
				
				if (jsonElem.ContainsKey("currentChallenge"))
				{
					// With a challenge present only its type and level are required; the prize
					// defaults to 0 and the number of levels to 1, while no challenge at all gives
					// UNDEFINED with level and level count 0.
					playerData.currentChallenge = (Utils.ChallengeType)(int) System.Enum.Parse(typeof(Utils.ChallengeType), jsonElem["currentChallenge"].ToString());
					playerData.currentChallengeLevel = int.Parse(jsonElem["currentChallengeLevel"].ToString());

					if (jsonElem.ContainsKey("currentChallengePrize"))
					{
						playerData.currentChallengePrize = int.Parse(jsonElem["currentChallengePrize"].ToString());
					}
					else
					{
						playerData.currentChallengePrize = 0;
					}

					if (jsonElem.ContainsKey("currentChallengeNumLev"))
					{
						playerData.currentlChallengeNumLevels = int.Parse(jsonElem["currentChallengeNumLev"].ToString());
					}
					else
					{
						playerData.currentlChallengeNumLevels = 1;
					}
				}
				else
				{
					playerData.currentChallenge = ChallengeType.UNDEFINED; 
					playerData.currentChallengeLevel = 0; 
					playerData.currentlChallengeNumLevels = 0; 
				}
				
				if (jsonElem.ContainsKey("staff"))
				{
					PlayerStaffData staff = new PlayerStaffData();
					IDictionary<string, object> staffElem = (IDictionary<string, object>)jsonElem["staff"];
					// Once a staff block exists the five level keys are required, while the two
					// ranks default to 0 when absent.
					staff.physiotherapistLevel = int.Parse(staffElem["physiotherapist"].ToString());
					staff.personalTrainerLevel = int.Parse(staffElem["personalTrainer"].ToString());
					staff.personalCoachLevel = int.Parse(staffElem["personalcoach"].ToString());
					staff.pressAgentLevel = int.Parse(staffElem["pressAgent"].ToString());
					staff.mentorLevel = int.Parse(staffElem["mentor"].ToString());

					if (staffElem.ContainsKey("personalCoachRank"))
					{
						staff.personalCoachRank = int.Parse(staffElem["personalCoachRank"].ToString());
					}
					else
					{
						staff.personalCoachRank = 0;
					}

					if (staffElem.ContainsKey("personalTrainerRank"))
					{
						staff.personalTrainerRank = int.Parse(staffElem["personalTrainerRank"].ToString());
					}
					else
					{
						staff.personalTrainerRank = 0;
					}

					playerData.staff = staff;
				}

				// Colour, height and muscle keys are read unconditionally once the block exists.
				if (jsonElem.ContainsKey("look"))
				{
				
					IDictionary<string, object> look = (IDictionary<string, object>)jsonElem["look"];
					
					playerData.look = new PlayerLookData();
					
					// NGUIText.ParseColor is the counterpart of the EncodeColor call in
					// SaveElement.
					playerData.look.eyesColor = NGUIText.ParseColor(look["eyesColor"].ToString());
					playerData.look.hairColor = NGUIText.ParseColor(look["hairColor"].ToString());
					
					if (look.ContainsKey("skinColor")) playerData.look.skinColor = look["skinColor"].ToString();
					if (look.ContainsKey("eyesType")) playerData.look.eyesType = look["eyesType"].ToString();
					if (look.ContainsKey("jawType")) playerData.look.jawType = look["jawType"].ToString();
					if (look.ContainsKey("noseType")) playerData.look.noseType = look["noseType"].ToString();
					if (look.ContainsKey("hairStyle")) playerData.look.hairStyle = look["hairStyle"].ToString();
					playerData.look.height = int.Parse(look["height"].ToString());
					playerData.look.muscles = look["muscles"].ToString();
				}
				
				if (jsonElem.ContainsKey("effects"))
				{
					IDictionary<string, object> effects = (IDictionary<string, object>)jsonElem["effects"];
					playerData.effects = new PlayerEffects();
					playerData.effects.iceSpray = bool.Parse(effects["iceSpray"].ToString());
				}

				// Will only be present if it's a savegame
				playerData.inventoryItemsIds = new List<int>();

				// inventoryItemsIds is read whenever inventorySize is present and must then exist,
				// since SaveElement writes both together.
				if((jsonElem.ContainsKey("inventorySize")))
				{
					playerData.inventorySize = int.Parse(jsonElem["inventorySize"].ToString());
					List<object> inventoryItemsIds = (List<object>)jsonElem["inventoryItemsIds"];

					for (int j = 0; j < inventoryItemsIds.Count; j++)
					{
						int invItemId = int.Parse(inventoryItemsIds[j].ToString());
						playerData.inventoryItemsIds.Add(invItemId);
					}
				}

				// The flat itemsIds form gives each item the one-argument PurchasedPlayerItem
				// constructor. Only when it is absent is the older per-item "items" form read,
				// with a default for every optional field.
				if (jsonElem.ContainsKey("itemsIds"))
				{
					List<object> itemsIds = (List<object>)jsonElem["itemsIds"];
					
					for (int j = 0; j < itemsIds.Count; j++)
					{
						int itemId = int.Parse(itemsIds[j].ToString());

						PurchasedPlayerItem itemData = new PurchasedPlayerItem(itemId);

						playerData.itemsIds.Add(itemData);
					}
				}
				else if (jsonElem.ContainsKey("items"))
				{
					List<object> itemsIds = (List<object>)jsonElem["items"];
					for (int j = 0; j < itemsIds.Count; j++)
					{
						IDictionary<string, object> item = (IDictionary<string, object>)itemsIds[j];

						int itemId = int.Parse(item["id"].ToString());
						long endPurchaseTime;
						PlayerItemOwnershipStatus status;
						int numOwned;
						int numUsesLeft;
						bool equipped;

						if (item.ContainsKey("endPurchaseTime"))
						{
							endPurchaseTime = long.Parse(item["endPurchaseTime"].ToString());
						}
						else
						{
							endPurchaseTime = 0;
						}

						if (item.ContainsKey("status"))
						{
							status = (PlayerItemOwnershipStatus)(int) System.Enum.Parse (typeof(PlayerItemOwnershipStatus), item["status"].ToString());
						}
						else
						{
							status = PlayerItemOwnershipStatus.Owned;
						}

						if (item.ContainsKey("numOwned"))
						{
							numOwned = int.Parse(item["numOwned"].ToString());
						}
						else if (endPurchaseTime == 0)
						{
							numOwned = 1;
						}
						else
						{
							numOwned = 0;
						}

						if (item.ContainsKey("numUsesLeft"))
						{
							numUsesLeft = int.Parse(item["numUsesLeft"].ToString());
						}
						else
						{
							numUsesLeft = 1;
						}

						if (item.ContainsKey("equipped"))
						{
							equipped = bool.Parse(item["equipped"].ToString());
						}
						else
						{
							equipped = false;
						}

						PurchasedPlayerItem itemData;

						// An end time of 0, whether read or defaulted, selects the constructor
						// without an expiry.
						if (endPurchaseTime == 0)
						{
							itemData = new PurchasedPlayerItem(itemId);
						}
						else
						{
							itemData = new PurchasedPlayerItem(itemId, endPurchaseTime);
						}

						itemData.numOwned = numOwned;
						itemData.equipped = equipped;
						itemData.numUsesLeft = numUsesLeft;
						itemData.status = status;
	
						playerData.itemsIds.Add(itemData);
					}
				}
				
				if (jsonElem.ContainsKey("sponsorsIds"))
				{
					List<object> sponsorsIds = (List<object>)jsonElem["sponsorsIds"];
					for (int j = 0; j < sponsorsIds.Count; j++)
					{
						playerData.sponsorsIds.Add(int.Parse(sponsorsIds[j].ToString()));
					}
				}

				if (jsonElem.ContainsKey("consumables"))
				{
					// get the dictionary from the dictionary 
					IDictionary<string, object> consumables = (IDictionary<string, object>)jsonElem["consumables"];
					
					foreach(KeyValuePair<string, object> entry in consumables)
					{
						// Create ConsumableType per keyvalue
						ConsumableType typeConsumable = (ConsumableType)(int) System.Enum.Parse (typeof(ConsumableType),entry.Key);

						List<object> consumablesList = (List<object>)entry.Value;

						List<PlayerConsumable> playerConsumableList = new List<PlayerConsumable> ();

						// Load each player consumable 
						for (int j = 0; j < consumablesList.Count; j++)
						{
							IDictionary<string, object> consumable = (IDictionary<string, object>)consumablesList[j];

							PlayerConsumable itemData = new PlayerConsumable();
							
							itemData.id = int.Parse(consumable["id"].ToString());
							itemData.numOwned = int.Parse(consumable["numOwned"].ToString());
							itemData.numUsesLeft = int.Parse(consumable["numUsesLeft"].ToString());
							itemData.equipped = bool.Parse(consumable["equipped"].ToString());
		
							playerConsumableList.Add(itemData);
						}

						playerData.consumables.Add(typeConsumable, playerConsumableList);
					}
				}
				
				if (jsonElem.ContainsKey("statistics"))
				{
					playerData.statistics = new Dictionary<GameModeCategory, PlayerCategoryStatistics>();
					IDictionary<string, object> playerStatistics = (IDictionary<string, object>)jsonElem["statistics"];
					
					foreach (KeyValuePair<string, object> keyValue in playerStatistics)
					{
						// The outer key is not used; each category's own category field decides
						// the dictionary key. Of the per-category fields only tackles has a
						// default (0), and every other one is required.
						IDictionary<string, object> categoryStatistics = (Dictionary<string, object>)keyValue.Value;

						PlayerCategoryStatistics stats = new PlayerCategoryStatistics();

						stats.category = (GameModeCategory)(int) System.Enum.Parse (typeof(GameModeCategory), categoryStatistics["category"].ToString());
						stats.caps = int.Parse(categoryStatistics["caps"].ToString());
						stats.goals = int.Parse(categoryStatistics["goals"].ToString());
						stats.triples = int.Parse(categoryStatistics["triples"].ToString());
						stats.passes = int.Parse(categoryStatistics["passes"].ToString());
						stats.assists = int.Parse(categoryStatistics["assists"].ToString());

						if (categoryStatistics.ContainsKey("tackles"))
						{
							stats.tackles = int.Parse(categoryStatistics["tackles"].ToString());
						}
						else
						{
							stats.tackles = 0;
						}

						stats.manOfTheMatch = int.Parse(categoryStatistics["manOfTheMatch"].ToString());
						stats.goalDistance = float.Parse(categoryStatistics["goalDistance"].ToString());
						stats.passDistance = float.Parse(categoryStatistics["passDistance"].ToString());
						stats.totVotes = float.Parse(categoryStatistics["totVotes"].ToString());
						stats.numVotes = int.Parse(categoryStatistics["numVotes"].ToString());
						stats.oldAverageVote = float.Parse(categoryStatistics["oldMinVote"].ToString());

						playerData.statistics.Add(stats.category, stats);
					}
				}
				
				if (jsonElem.ContainsKey("competitionsStatistics"))
				{
					playerData.competitionsStatistics = new List<PlayerCompetitionStatistics>();
					List<object> competitions = (List<object>)jsonElem["competitionsStatistics"];
					
					for (int j = 0; j < competitions.Count; j++)
					{
						IDictionary<string, object> competition = (Dictionary<string, object>)competitions[j];
						
						PlayerCompetitionStatistics stats = new PlayerCompetitionStatistics();
						
						stats.competitionId = int.Parse(competition["competitionId"].ToString());
						stats.year = int.Parse(competition["year"].ToString());

						int teamId = int.Parse(competition["teamId"].ToString());
						int countryId = int.Parse(competition["teamCountryId"].ToString());
						stats.teamId = new TeamId(teamId, countryId);

						stats.ranking = int.Parse(competition["ranking"].ToString());

						playerData.competitionsStatistics.Add(stats);
					}
				}

				if (jsonElem.ContainsKey("outOfScopeCompInsts"))
				{
					playerData.outOfScopeCompInsts = new List<CompetitionInstanceId>();
					List<object> compInsts = (List<object>)jsonElem["outOfScopeCompInsts"];
					
					for (int j = 0; j < compInsts.Count; j++)
					{
						IDictionary<string, object> compInst = (Dictionary<string, object>)compInsts[j];

						CompetitionInstanceId stats = new CompetitionInstanceId();
						
						stats.competitionId = int.Parse(compInst["competitionId"].ToString());
						stats.year = int.Parse(compInst["year"].ToString());
						
						playerData.outOfScopeCompInsts.Add(stats);
					}
				}
				
				if (jsonElem.ContainsKey("sanctions"))
				{
					playerData.sanctions = new Dictionary<int, ConfederationSanction>();
					IDictionary<string, object> sanctions = (IDictionary<string, object>)jsonElem["sanctions"];
					
					foreach (KeyValuePair<string, object> keyValue in sanctions)
					{
						ConfederationSanction stats = new ConfederationSanction();
						
						// The confederation id comes from the object key, matching how SaveElement
						// keys sanctions; fields missing inside the entry keep
						// ConfederationSanction's defaults.
						stats.confederationId = int.Parse(keyValue.Key);
						
						Dictionary<string, object> sConfederation = (Dictionary<string, object>)keyValue.Value;
						
						if (sConfederation.ContainsKey("confederationType"))
							stats.confederationType = (ConfederationType)(int)System.Enum.Parse(typeof(ConfederationType),sConfederation["confederationType"].ToString());
						
						if (sConfederation.ContainsKey("disqualifications"))
							stats.disqualifications = int.Parse(sConfederation ["disqualifications"].ToString());
						
						if (sConfederation.ContainsKey("yellowCards"))
							stats.yellowCards = int.Parse(sConfederation["yellowCards"].ToString());
						
						if (sConfederation.ContainsKey("recidivism"))
							stats.recidivism = int.Parse(sConfederation["recidivism"].ToString());
						
						playerData.sanctions.Add(stats.confederationId, stats);
					}
				}
				else if (playerData.type != PlayerType.CPU)
				{
					// Non-CPU players without sanctions get an empty dictionary, while CPU players
					// leave the field unset.
					playerData.sanctions = new Dictionary<int, ConfederationSanction>();
				}
				
				if (jsonElem.ContainsKey("agentNegotiationEndWeek"))
				{
					int endWeek = int.Parse(jsonElem["agentNegotiationEndWeek"].ToString());
					int endYear = int.Parse(jsonElem["agentNegotiationEndYear"].ToString());
					playerData.agentNegotiationEndWeek = new WeekOfYear(endYear, endWeek);
				}
				else
				{
					playerData.agentNegotiationEndWeek = new WeekOfYear(0, 0);
				}
				
				if (jsonElem.ContainsKey("agentNegotiationTeamId"))
				{
					int teamId = int.Parse(jsonElem["agentNegotiationTeamId"].ToString());
					int countryId = int.Parse(jsonElem["agentNegotiationTeamCountryId"].ToString());
					playerData.agentNegotiationTeamId = new TeamId(teamId, countryId);
					int startLeagueId = int.Parse(jsonElem["agentNegotiationStartLeagueId"].ToString());
					playerData.agentNegotiationStartLeagueId = startLeagueId;
				}
				else
				{
					playerData.agentNegotiationTeamId = new TeamId(0, 0);
					playerData.agentNegotiationStartLeagueId = 0;
				}
				
				if (jsonElem.ContainsKey("friendlyMatchEnabled"))
				{
					// Set only when present; otherwise the field keeps its default value.
					playerData.friendlyMatchEnabled = bool.Parse(jsonElem["friendlyMatchEnabled"].ToString());
				}

				// Contracts
				
				playerData.teamsContracts = new List<PlayerContractData.PlayerContractDataInfo>();
				
				// This block must stay before clubsYearsStatistics, whose fallback looks up team
				// countries in playerData.teamsContracts; loading contracts later would make that
				// fallback find nothing and drop those entries.
				if (jsonElem.ContainsKey("teamsContracts"))
				{
					List<object> contracts = (List<object>)jsonElem["teamsContracts"];
					
					for (int j = 0; j < contracts.Count; ++j)
					{
						Dictionary<string, object> contractAux = (Dictionary<string, object>)contracts[j];
						
						PlayerContractData.PlayerContractDataInfo contractData = new PlayerContractData.PlayerContractDataInfo();
						
						// Contract ids are rebuilt by appending the 1-based position to the player
						// id text, so player "812" gets "8121" and "8122" for its first two
						// contracts.
						contractData.id = playerData.id + (j+1);
						
						if (contractAux.ContainsKey("playerId"))
						{
							contractData.playerId = int.Parse(contractAux["playerId"].ToString());
						}
						else
						{
							// When playerId is missing the hash of the player id string is used
							// instead.
							contractData.playerId = playerData.id.GetHashCode();
						}
						
						if (multiLang)
						{
							// contractorId and contractorCountryId are the only required contract
							// keys; every other field has a default below.
							int teamId = int.Parse (contractAux ["contractorId"].ToString ());
							int countryId = int.Parse(contractAux["contractorCountryId"].ToString());
							contractData.contractorId = new TeamId(teamId, countryId);
						} else {
							int teamId = (contractAux["contractorId"].ToString()).GetHashCode ();
							int countryId = (contractAux["contractorCountryId"].ToString()).GetHashCode();
							contractData.contractorId = new TeamId(teamId, countryId);
						}
						// The additional contractor is read only from these keys, which
						// SaveElement never writes, so contracts loaded from a save come back with
						// TeamId(0, 0) here.
						if (contractAux.ContainsKey("addContractorId"))
						{
							if (multiLang)
							{
								int teamId = int.Parse(contractAux ["addContractorId"].ToString());
								int countryId = int.Parse(contractAux ["addContractorCountryId"].ToString());
								contractData.additionalContractorId = new TeamId(teamId, countryId);
							} else {
								int teamId = (contractAux ["addContractorId"].ToString()).GetHashCode();
								int countryId = (contractAux ["addContractorCountryId"].ToString()).GetHashCode();
								contractData.additionalContractorId = new TeamId(teamId, countryId);
							}
						}
						else
						{
							contractData.additionalContractorId = new TeamId(0, 0);
						}
						
						if (contractAux.ContainsKey("matchMoney"))
						{
							contractData.matchMoney = int.Parse(contractAux ["matchMoney"].ToString());
						}
						else
						{
							contractData.matchMoney = 0;
						}
						
						if (contractAux.ContainsKey("goalMoney"))
						{
							contractData.goalMoney = int.Parse(contractAux ["goalMoney"].ToString());
						}
						else
						{
							contractData.goalMoney = 0;
						}

						if (contractAux.ContainsKey("motmMoney"))
						{
							contractData.manOfTheMatchMoney = int.Parse(contractAux["motmMoney"].ToString());
						}
						else
						{
							contractData.manOfTheMatchMoney = 0;
						}

						if (contractAux.ContainsKey("assisMoney"))
						{
							contractData.assistMoney = int.Parse(contractAux["assisMoney"].ToString());
						}
						else
						{
							contractData.assistMoney = 0;
						}
						
						// Defaults for a bare contract are condition Win, phase Signed, all three
						// relations 100, and captain and renegotiable false.
						if (contractAux.ContainsKey("condition"))
						{
							contractData.condition = (ContractCondition)(int)System.Enum.Parse(typeof(ContractCondition), contractAux ["condition"].ToString());
						}
						else
						{
							contractData.condition = ContractCondition.Win;
						}
						
						if (contractAux.ContainsKey("phase"))
						{
							contractData.phase = (ContractPhase)System.Enum.Parse (typeof(ContractPhase), contractAux ["phase"].ToString());
						}
						else
						{
							contractData.phase = ContractPhase.Signed;
						}
						
						if (contractAux.ContainsKey("relation"))
						{
							contractData.relation = float.Parse(contractAux ["relation"].ToString());
						}
						else
						{
							contractData.relation = 100.0f;
						}
						
						if (contractAux.ContainsKey("auxiliaryRelation"))
						{
							contractData.auxiliaryRelation = float.Parse(contractAux ["auxiliaryRelation"].ToString());
						}
						else
						{
							contractData.auxiliaryRelation = 100.0f;
						}
						
						if (contractAux.ContainsKey("auxiliaryRelation2"))
						{
							contractData.auxiliaryRelation2 = float.Parse(contractAux ["auxiliaryRelation2"].ToString());
						}
						else
						{
							contractData.auxiliaryRelation2 = 100.0f;
						}

						if (contractAux.ContainsKey("captain"))
						{
							contractData.captain = bool.Parse(contractAux["captain"].ToString());
						}
						else
						{
							contractData.captain = false;
						}
						
						if (contractAux.ContainsKey("renegotiable"))
						{
							contractData.renegotiable = bool.Parse(contractAux ["renegotiable"].ToString());
						}
						else
						{
							contractData.renegotiable = false;
						}
						
						playerData.teamsContracts.Add(contractData);
					}
				}
				
				// teams that he has been hired on each year
				if (jsonElem.ContainsKey("clubsYearsStatistics"))
				{
					playerData.clubsYearsStatistics = new List<List<PlayerInTeamYearStatistics>>();
					List<object> yearsStats = (List<object>)jsonElem["clubsYearsStatistics"];
					
					for (int n = 0; n < yearsStats.Count; ++n)
					{
						List<object> playerStats = (List<object>)yearsStats[n];
						
						List<PlayerInTeamYearStatistics> yearStat = new List<PlayerInTeamYearStatistics>();
						
						for (int j = 0; j < playerStats.Count; ++j)
						{
							Dictionary<string, object> categoryStatistics = (Dictionary<string, object>)playerStats[j];
							
							PlayerInTeamYearStatistics stats = new PlayerInTeamYearStatistics();

							// teamId is required for every year entry; only the country may be
							// missing.
							int teamId = int.Parse(categoryStatistics["teamId"].ToString());

							// older savegames may not have the team country, so, for backwards compatibility,
							// if that info is not present, we get it from player's current contracts
							if (categoryStatistics.ContainsKey("teamCountryId"))
							{
								int countryId = int.Parse(categoryStatistics["teamCountryId"].ToString());
								stats.teamId = new TeamId(teamId, countryId);
								
								stats.year = int.Parse(categoryStatistics["year"].ToString());
								stats.caps = int.Parse(categoryStatistics["caps"].ToString());
								stats.goals = int.Parse(categoryStatistics["goals"].ToString());
								stats.assists = int.Parse(categoryStatistics["assists"].ToString());
								stats.manOfTheMatch = int.Parse(categoryStatistics["manOfTheMatch"].ToString());
								
								yearStat.Add(stats);
							}
							else
							{
								// The country is taken from the first contract with the same team
								// id. If no contract matches, the entry is dropped and that year's
								// list comes back shorter; for a stat for team 40 with contracts
								// to teams 12 and 40 (country 3), the result is TeamId(40, 3).
								bool found = false;
								int countryId = 0;
								
								for (int k = 0; k < playerData.teamsContracts.Count; k++)
								{
									PlayerContractData.PlayerContractDataInfo contract = playerData.teamsContracts[k]; 
									if (contract.contractorId.teamId == teamId)
									{
										found = true;
										countryId = contract.contractorId.countryId;
										break;
									}
								}
								
								if (found)
								{
									stats.teamId = new TeamId(teamId, countryId);
									
									stats.year = int.Parse(categoryStatistics["year"].ToString());
									stats.caps = int.Parse(categoryStatistics["caps"].ToString());
									stats.goals = int.Parse(categoryStatistics["goals"].ToString());
									stats.assists = int.Parse(categoryStatistics["assists"].ToString());
									stats.manOfTheMatch = int.Parse(categoryStatistics["manOfTheMatch"].ToString());
									
									yearStat.Add(stats);
								}
							}
						
						}
						
						// Each year's list is added even when empty, keeping the by-position year
						// layout SaveElement produced.
						playerData.clubsYearsStatistics.Add(yearStat);
					}
				}
				
				// Always created, so players without agent offers get an empty list rather than
				// null; negotiatingLeagues below is handled the same way.
				playerData.agentNegotiatedOffers = new List<TeamId>();
				
				if (jsonElem.ContainsKey("agentOffers"))
				{
					List<object> list = (List<object>)jsonElem["agentOffers"];
					
					for (int j = 0; j < list.Count; ++j)
					{
						Dictionary<string, object> jsonElem2 = (Dictionary<string, object>)list[j];
						
						int teamId = int.Parse(jsonElem2["teamId"].ToString());
						int countryId = int.Parse(jsonElem2["teamCountryId"].ToString());
						TeamId t = new TeamId(teamId, countryId);
						
						playerData.agentNegotiatedOffers.Add(t);
					}
				}
				
				playerData.negotiatingLeagues = new List<int>();
				
				if (jsonElem.ContainsKey("negotiatingLeagues"))
				{
					List<object> list = (List<object>)jsonElem["negotiatingLeagues"];
					
					for (int j = 0; j < list.Count; ++j)
					{
						int leagueId = int.Parse(list[j].ToString());

						playerData.negotiatingLeagues.Add(leagueId);
					}
				}
				
				if (jsonElem.ContainsKey("negotiations"))
				{
					playerData.availableNegotiations = int.Parse(jsonElem["negotiations"].ToString());
				}
				else
				{
					// backwards compatibility
					// players with a negotiating league get one available negotiation
					
					if (playerData.negotiatingLeagues.Count == 0)
					{
						playerData.availableNegotiations = 0;
					}
					else
					{
						playerData.availableNegotiations = 1;
					}
				}
				
				dataList.Add(playerData);
			}

			if (!multiLang)
			{
				string globalFileName = GlobalConfSaveDirectory + Path.AltDirectorySeparatorChar + SaveFile + "_" + databaseId;
				data = FilesUtility.ReadFromDataPathToChar (globalFileName + ".txt");
				if (data != null)
				{
					data = FilesUtility.XOR (data, XORValue);
					content = new string (data);
					data = null;
				
					Dictionary<string, object> json2 = Json.Deserialize(content) as Dictionary<string, object>;				
					List<object> jsonList2 = (List<object>)json2["players"];
					
					for (int i = 0; i < jsonList2.Count; i++)
					{
						Dictionary<string, object> jsonElem = jsonList2 [i] as Dictionary<string, object>;
						
						for (int j = 0; j < dataList.Count; j++)
						{

							if (dataList[j].id == jsonElem["id"].ToString ())
							{
								if (jsonElem.ContainsKey("name"))
								{
									PlayerData.PlayerDataInfo playerInfo = dataList[j];
									playerInfo.name = jsonElem["name"].ToString();
									dataList[j] = playerInfo;
								}

								if (jsonElem.ContainsKey("surname"))
								{
									PlayerData.PlayerDataInfo playerInfo = dataList[j];
									playerInfo.surname = jsonElem["surname"].ToString();
									dataList[j] = playerInfo;
								}
								
								if (jsonElem.ContainsKey("shirtNum"))
								{
									PlayerData.PlayerDataInfo playerInfo = dataList[j];
									int shirtNum = int.Parse(jsonElem["shirtNum"].ToString());
									if (shirtNum > 0){
									playerInfo.shirtNum = int.Parse(jsonElem["shirtNum"].ToString ());
										dataList[j] = playerInfo;
								}
								}

									if (jsonElem.ContainsKey("look"))
									{
									 
									IDictionary<string, object> look = (IDictionary<string, object>)jsonElem["look"];
									if (look.ContainsKey("eyesColor")){
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.eyesColor = NGUIText.ParseColor(look["eyesColor"].ToString());
											dataList[j] = playerInfo;
									}
									if (look.ContainsKey("hairColor"))
										{
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.hairColor = NGUIText.ParseColor(look["hairColor"].ToString());
											dataList[j] = playerInfo;
									}
									if (look.ContainsKey("skinColor"))
										{
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.skinColor = look["skinColor"].ToString();
											dataList[j] = playerInfo;
									}
									if (look.ContainsKey("eyesType"))
										{
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.eyesType= look["eyesType"].ToString();
											dataList[j] = playerInfo;
									}
									if (look.ContainsKey("jawType"))
										{
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.jawType = look["jawType"].ToString();
											dataList[j] = playerInfo;
									}
									if (look.ContainsKey("noseType")){
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.noseType = look["noseType"].ToString();
											dataList[j] = playerInfo;
									}
									if (look.ContainsKey("eyesType")){
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.eyesType = look["eyesType"].ToString();
											dataList[j] = playerInfo;
									}
									if (look.ContainsKey("hairStyle"))
										{
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.hairStyle = look["hairStyle"].ToString();
											dataList[j] = playerInfo;
									}
								
									if (look.ContainsKey("height"))
										{
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.height = int.Parse(look["height"].ToString());
											dataList[j] = playerInfo;
									}
								
									if (look.ContainsKey("muscles"))
										{
											PlayerData.PlayerDataInfo playerInfo = dataList[j];
											playerInfo.look.muscles = look["muscles"].ToString();
											dataList[j] = playerInfo;
									}
								}

								break;
							}
						}
					}
				}
			}

			content = null;
			
			List<PlayerData> importedPlayerData = new List<PlayerData>();
			
			// PlayerData objects are built only once every entry has been parsed, so an exception
			// during parsing leaves the target dictionary unchanged. Each new player then goes
			// both into the caller's dictionary under its HashCode and into the returned list.
			for (int i = 0; i < dataList.Count; i++)
			{
				PlayerData playerData = new PlayerData(dataList [i]);
				playersListToAppendTo.Add(playerData.HashCode, playerData);
				importedPlayerData.Add(playerData);
			}
			
			return importedPlayerData;
		}
	
		public void DoLoad()
		{
		}
		
		/// <summary>
		/// Removes only the sub-slot's "players.txt", checking for it under
		/// Application.persistentDataPath first; league-suffixed files stay, unlike with
		/// DeleteAllPlayersSaves.
		/// </summary>
		public void Delete()
		{
			string fileName = SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + SaveFile;
	
			if (System.IO.File.Exists(UnityEngine.Application.persistentDataPath + Path.AltDirectorySeparatorChar + fileName + ".txt"))
			{
				FilesUtility.DeleteFileAtDataPath(fileName + ".txt");
			}
		}
		
		/// <summary>
		/// Same as Delete but for one league's file: leagueId "12" removes "players12.txt", and an
		/// empty string targets the same file as Delete().
		/// </summary>
		public void Delete(string leagueId)
		{
			string fileName = SaveManager.CurrentSaveSubSlotPath() + Path.AltDirectorySeparatorChar + SaveFile + leagueId;
		
			if (System.IO.File.Exists(UnityEngine.Application.persistentDataPath + Path.AltDirectorySeparatorChar + fileName + ".txt"))
			{
				FilesUtility.DeleteFileAtDataPath(fileName + ".txt");
			}
		}
	}
}

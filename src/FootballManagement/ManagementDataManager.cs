/*
 * Holds the in-memory football world as one lazily created shared instance. It keeps countries,
 * teams, players, contracts, versioned competitions, competition instances, consumables, player
 * items and sponsors, each in a dictionary keyed by the item's hash code. GetInstance creates the
 * saver objects and registers them with SaveManager. The Init methods then rebuild most
 * dictionaries from those savers' item lists, so the savers need their data before
 * InitAllElementsLists and InitAllElementsReferences run. Teams and players arrive through
 * AddTeam, AddPlayer and temporary team generation, and team lookups can ask DataScopeTracker to
 * load missing teams. The remaining methods scan the dictionaries by country, type, division,
 * prestige, version or year, or walk instance phases, groups and matches.
 */
using System;
using System.Collections.Generic;
using static StaticConf.Management;
using UnityEngine;

namespace FootballManagement
{
	/// <summary>
	/// The constructor is private, so the only instance is the one GetInstance creates, and every
	/// caller shares its dictionaries and savers.
	/// </summary>
	public class ManagementDataManager
	{
		public int selectedGameId;
		/// <summary>
		/// Read directly by CompetitionsAutoGeneration, GetClubsPromotedOrRelegatedToLeague,
		/// GetClubsInLeaguePrevYear, RegisterTeamsForCompetitionInstance and
		/// GetLeagueDivisionNumbersInCountry, so it must be assigned before any of them runs, or
		/// they dereference null.
		/// </summary>
		public GameData selectedGame;
		public int selectedGameNum;
		
		/// <summary>
		/// Raised by AddPlayer each time a player whose ID is "MainPlayer" is added, after
		/// mainPlayer has been replaced, so handlers can read MainPlayer straight away.
		/// </summary>
		public event Action	OnMainPlayerChange;
		
		/// <summary>
		/// Each dictionary below is keyed by the HashCode of the stored item's data, and items are
		/// inserted with Dictionary.Add, which throws ArgumentException when two items share a hash
		/// code.
		/// </summary>
		private Dictionary<int, Country> countries = new Dictionary<int, Country>();
		private Dictionary<int, Player> players = new Dictionary<int, Player>();
		private Dictionary<int, Team> teams = new Dictionary<int, Team>();
		private Dictionary<int, PlayerContract> contracts = new Dictionary<int, PlayerContract>();
		/// <summary>
		/// One CompetitionDataVersions per competition hash code; every CompetitionData in the
		/// saver with that hash code is added to it as another version, and queries pick a version
		/// by number, by initial year or by final year.
		/// </summary>
		private Dictionary<int, CompetitionDataVersions> competitions = new Dictionary<int, CompetitionDataVersions>();
		/// <summary>
		/// Keyed by the hash code of a group name string from CompetitionData.Groups, not by a
		/// competition id. string.GetHashCode is not guaranteed to be stable between runs, so these
		/// keys are only meaningful inside the running process.
		/// </summary>
		private Dictionary<int, List<CompetitionData>> competitionsGroups = new Dictionary<int, List<CompetitionData>>();
		/// <summary>
		/// Keyed by CompetitionInstanceData.HashCode; many instances can share one CompetitionId,
		/// which the GetCompetitionInstances overloads filter on.
		/// </summary>
		private Dictionary<int, CompetitionInstanceData> competitionsInstances = new Dictionary<int, CompetitionInstanceData>();
		private Dictionary<int, ConsumableData> consumables = new Dictionary<int, ConsumableData>();
		private Dictionary<int, PlayerItemData> playerItems = new Dictionary<int, PlayerItemData>();
		private Dictionary<int, SponsorData> sponsors = new Dictionary<int, SponsorData>();
		
		/// <summary>
		/// Created in Init and registered with SaveManager there; the Init methods read their
		/// ItemList to rebuild the dictionaries above.
		/// </summary>
		public PlayersSaver			playersSaver;
		public TeamsSaver				teamsSaver;
		public CountriesSaver		countriesSaver;
		public PlayerContractsSaver	contractsSaver;
		public CompetitionsSaver					competitionsSaver;
		public CompetitionsInstancesSaver	competitionsInstancesSaver;
		public StadiumsSaver			stadiumsSaver;
		public ConsumablesSaver		consumablesSaver;
		public PlayerItemsSaver		playerItemsSaver;
		public SponsorsSaver			sponsorsSaver;
		public GamesSaver				gamesSaver;
		
		private bool deletePlayersOnSave;
		public bool DeletePlayersOnSave
		{
			get { return deletePlayersOnSave; }
			set { deletePlayersOnSave = value; }
		}

		private bool useOldPlayersLoading;
		public bool UseOldPlayersLoading
		{
			get { return useOldPlayersLoading; }
			set { useOldPlayersLoading = value; }
		}
		
		
		/// <summary>
		/// Enumerates the live countries dictionary, so adding or removing a country while the
		/// enumerator is in use makes the next MoveNext throw InvalidOperationException. The Get
		/// methods below return separate dictionaries instead.
		/// </summary>
		public IEnumerator<KeyValuePair<int, Country>> Countries()
		{
			return countries.GetEnumerator();
		}

		
		/// <summary>
		/// Builds a new dictionary from the current entries, so adding or removing keys in the
		/// result does not change the manager's own dictionary; the stored values are the same
		/// objects.
		/// </summary>
		public Dictionary<int, Country> GetCountries()
		{
			return new Dictionary<int, Country>(countries);
		}

		public Dictionary<int, Team> GetTeams()
		{
			return new Dictionary<int, Team>(teams);
		}

		public Dictionary<int, Player> GetPlayers()
		{
			return new Dictionary<int, Player>(players);
		}

		public Dictionary<int, PlayerContract> GetContracts()
		{
			return new Dictionary<int, PlayerContract>(contracts);
		}

		public Dictionary<int, CompetitionDataVersions> GetCompetitions()
		{
			return new Dictionary<int, CompetitionDataVersions>(competitions);
		}

		public Dictionary<int, CompetitionInstanceData> GetCompetitionsInstances()
		{
			return new Dictionary<int, CompetitionInstanceData>(competitionsInstances);
		}

		public Dictionary<int, SponsorData> GetSponsors()
		{
			return new Dictionary<int, SponsorData>(sponsors);
		}
		
		public void ClearContracts()
		{
			contracts.Clear();
		}

		public void ClearCompetitions()
		{
			competitions.Clear();
		}
		
		/// <summary>
		/// Created on the first GetInstance call; later calls return the same object without
		/// running Init again.
		/// </summary>
		private static ManagementDataManager instance = null;
		public static ManagementDataManager GetInstance()
		{
			if (instance == null)
			{
				// Init runs right after construction, so every saver exists and is registered with
				// SaveManager before any caller gets the instance.
				instance = new ManagementDataManager();
				instance.Init();
			}
			return instance;
		}

		
		/// <summary>
		/// Set only by AddPlayer; InitPlayers clears the players dictionary but leaves this
		/// reference in place.
		/// </summary>
		private Player mainPlayer;
		public Player MainPlayer
		{
			get { return mainPlayer; }
		}
		
		private ManagementDataManager()
		{
		}
		
		/// <summary>
		/// Creates the savers and registers each one with SaveManager under its own GetHashCode
		/// value. DiscountManager and TicketQuestEventManager are registered the same way through
		/// their own GetInstance calls.
		/// </summary>
		private void Init()
		{
			playersSaver = new PlayersSaver();
			teamsSaver = new TeamsSaver();
			countriesSaver = new CountriesSaver();
			competitionsSaver = new CompetitionsSaver();
			competitionsInstancesSaver = new CompetitionsInstancesSaver();
			stadiumsSaver = new StadiumsSaver();
			consumablesSaver = new ConsumablesSaver();
			playerItemsSaver = new PlayerItemsSaver();
			sponsorsSaver = new SponsorsSaver();
			gamesSaver = new GamesSaver();
			
			// The key is the saver object's hash code, so each registration depends on these
			// objects having distinct hash codes.
			SaveManager.Add(playersSaver.GetHashCode(), playersSaver);
			SaveManager.Add(teamsSaver.GetHashCode(), teamsSaver);
			SaveManager.Add(countriesSaver.GetHashCode(), countriesSaver);
			SaveManager.Add(competitionsSaver.GetHashCode(), competitionsSaver);
			SaveManager.Add(competitionsInstancesSaver.GetHashCode(), competitionsInstancesSaver);
			SaveManager.Add(stadiumsSaver.GetHashCode(), stadiumsSaver);	
			SaveManager.Add(consumablesSaver.GetHashCode(), consumablesSaver);	
			SaveManager.Add(playerItemsSaver.GetHashCode(), playerItemsSaver);
			SaveManager.Add(sponsorsSaver.GetHashCode(), sponsorsSaver);
			SaveManager.Add(gamesSaver.GetHashCode(), gamesSaver);
			SaveManager.Add(DiscountManager.GetInstance().GetHashCode(), DiscountManager.GetInstance());
			SaveManager.Add(TicketQuest.TicketQuestEventManager.GetInstance().GetHashCode(), TicketQuest.TicketQuestEventManager.GetInstance());
		}
		
		
		/// <summary>
		/// Each step clears one dictionary and refills it from its saver. InitCompetitions runs
		/// before InitCompetitionsInstances, so the versioned competition table is already filled
		/// when the instance schedulers start. InitTeams and InitPlayers only empty their
		/// dictionaries.
		/// </summary>
		public void InitAllElementsLists()
		{
			InitGames();
			InitCountries();
			InitConcumables();
			InitPlayerItems();
			InitSponsors();
			// InitCompetitions reads MainPlayer to set street league countries, so a main player
			// added before this call changes what it writes.
			InitCompetitions();
			InitTeams();
			InitCompetitionsInstances();
			InitPlayers();
		}
		
		/// <summary>
		/// Asks DataScopeTracker to load the teams of each competition instance that is not
		/// Completed; Running and any other non-completed statuses are all included.
		/// </summary>
		public void LoadTeamsForScheduledCompetitions()
		{
			foreach (KeyValuePair<int, CompetitionInstanceData> item in competitionsInstances)
			{
				CompetitionInstanceData compDataInstance = item.Value;
				if (compDataInstance.Status != CompetitionStatus.Completed)
				{
					DataScopeTracker.Instance.LoadTeamsInCompetition(compDataInstance.Competition);
				}
			}
		}
		
		/// <summary>
		/// Calls InitScheduler again on every stored instance. InitCompetitionsInstances already
		/// does this while loading, and InitCompetition does not.
		/// </summary>
		public void InitSchedulers()
		{
			foreach (KeyValuePair<int, CompetitionInstanceData> item in competitionsInstances)
			{
				item.Value.InitScheduler();
			}
		}
		
		private void InitGames()
		{
		}
		
		/// <summary>
		/// Rebuilds references for every country and player. For each Running instance it also
		/// registers the instance with every team taking part, so it must run after both teams and
		/// competition instances are available.
		/// </summary>
		public void InitAllElementsReferences()
		{
			foreach (KeyValuePair<int, Country> item in countries)
			{
				item.Value.InitReferences();
			}
			foreach (KeyValuePair<int, Player> item in players)
			{
				item.Value.InitReferences();
			}
			foreach (KeyValuePair<int, CompetitionInstanceData> item in competitionsInstances)
			{
				if (item.Value.Status == CompetitionStatus.Running)
				{
					List<TeamId> ids = item.Value.GetAllTeamsCompleteIds();
					for (int i = 0; i < ids.Count; ++i)
					{
						// LoadTeamsAsset makes GetTeamById load the team's asset when the team is
						// missing, so team is non-null here unless that lookup throws.
						Team team = GetTeamById(ids[i], TeamNotFoundReaction.LoadTeamsAsset);
						team.RegisterCompetitionInstance(item.Value);
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds countries from countriesSaver, with the synthetic Global country inserted
		/// first.
		/// </summary>
		public void InitCountries()
		{
			countries.Clear();
			AddGlobalCountry();
			for (int i = 0; i < countriesSaver.ItemList.Count; ++i)
			{
				CountryData countryData = (CountryData)countriesSaver.ItemList[i];
				
				Country country = new Country(countryData);
				// If a saved country has the same HashCode as the Global country or as another
				// saved country, Add throws and the rebuild stops part-way.
				countries.Add(country.Data.HashCode, country);
			}
		}
		
		/// <summary>
		/// Creates the Global country in memory only. It is never added to countriesSaver, has zero
		/// rankings, and CompetitionsAutoGeneration skips it by its "Global" ID.
		/// </summary>
		private void AddGlobalCountry()
		{
			CountryData.CountryDataInfo countryDataInfo = new CountryData.CountryDataInfo();
			countryDataInfo.id = "Global";
			countryDataInfo.name = "Global";
			countryDataInfo.confederation = FootballConfederation.Global;
			countryDataInfo.confederationRanking = 0.0f;
			countryDataInfo.tormetroWorldRanking = 0.0f;
			
			CountryData countryData = new CountryData(countryDataInfo);
			Country country = new Country(countryData);
			countries.Add(country.Data.HashCode, country);
		}

		/// <summary>
		/// The cast assumes every ItemList entry is a ConsumableData; any other entry throws
		/// InvalidCastException. A duplicate HashCode makes Add throw. InitPlayerItems and
		/// InitSponsors follow the same pattern.
		/// </summary>
		public void InitConcumables()
		{
			consumables.Clear();
			for (int i = 0; i < consumablesSaver.ItemList.Count; ++i)
			{
				ConsumableData consumableData = (ConsumableData)consumablesSaver.ItemList[i];
				consumables.Add(consumableData.HashCode, consumableData);
			}
		}
		
		public void InitPlayerItems()
		{
			playerItems.Clear();
			for (int i = 0; i < playerItemsSaver.ItemList.Count; ++i)
			{
				PlayerItemData playerItemData = (PlayerItemData)playerItemsSaver.ItemList[i];
				playerItems.Add(playerItemData.HashCode, playerItemData);
			}
		}

		public void InitSponsors()
		{
			sponsors.Clear();
			for (int i = 0; i < sponsorsSaver.ItemList.Count; ++i)
			{
				SponsorData sponsorData = (SponsorData)sponsorsSaver.ItemList[i];
				sponsors.Add(sponsorData.HashCode, sponsorData);
			}
		}
		
		/// <summary>
		/// Only empties the dictionary; teams come back through AddTeam, GenerateTemporaryTeam or
		/// loads started through DataScopeTracker.
		/// </summary>
		public void InitTeams()
		{
			teams.Clear();
		}
		 
		public void InitTeam(TeamData teamData)
		{
			if (teamData.Prestige == 0 && teamData.MacroType == TeamMacroType.Club && teamData.NumLeagueIdsYears > 0
				&& teamData.LeagueYear0Rank != 0)
			{
				int leagueId = teamData.GetLeagueIdInYear(1).leagueId;
				if (leagueId != 0)
				{
					CompetitionData parentLeague = null;
					for (int j = 0; j < competitionsSaver.ItemList.Count; ++j)
					{
						CompetitionData competitionData = competitionsSaver.GetItem(j);
						if (competitionData.HashCode == leagueId)
						{
							parentLeague = competitionData;
						}
					}
				}
				
			}
		}
		
		
		/// <summary>
		/// Runs two passes over competitionsSaver.ItemList. The first fills the versioned
		/// competition table and the group index. The second fixes street league countries and
		/// builds a Competition object for each entry through reflection, then hands it to
		/// MatchesGenerationEvaluator.
		/// </summary>
		public void InitCompetitions()
		{
			competitions.Clear();
			competitionsGroups.Clear();
			
			// Reset is called before any SetCompetition in the second pass, so this rebuild starts
			// from the evaluator's reset state.
			MatchesGenerationEvaluator.Instance.Reset();
			
			for (int i = 0; i < competitionsSaver.ItemList.Count; ++i)
			{
				CompetitionData competitionData = (CompetitionData)competitionsSaver.ItemList[i];
				
				// Several saver entries can share a HashCode; each becomes another version in the
				// same CompetitionDataVersions instead of a duplicate key.
				if (! competitions.ContainsKey(competitionData.HashCode))
				{
					competitions.Add(competitionData.HashCode, new CompetitionDataVersions());
				}
				competitions[competitionData.HashCode].AddCompetitionVersion(competitionData);
				
				// init group competitions dictionary
				for (int j = 0; j < competitionData.Groups.Count; ++j)
				{
					string group = competitionData.Groups[j];
					int groupHashCode = group.GetHashCode();
					
					if( ! competitionsGroups.ContainsKey(groupHashCode))
					{
						competitionsGroups.Add(groupHashCode, new List<CompetitionData>());
					}
					// Prevents a competition from being listed twice under one group, for example
					// when the same group name appears twice in its Groups, or when two entries
					// for that group hash are the same object.
					if( ! competitionsGroups[groupHashCode].Contains(competitionData))
					{
						competitionsGroups[groupHashCode].Add(competitionData);
					}
				}
			}
			
			
			// Runs after the first pass, so all versions of every competition are already
			// registered by the time the Competition objects are built.
			for (int i = 0; i < competitionsSaver.ItemList.Count; ++i)
			{
				CompetitionData competitionData = (CompetitionData)competitionsSaver.ItemList[i];
				// assigns the player country to all StreetLeagues
				if (this.MainPlayer != null && this.MainPlayer.Data.IsInitialized && competitionData.Type == CompetitionType.StreetLeague)
				{
					// Only applies when MainPlayer exists and its data is initialized; otherwise
					// street leagues keep the CountryId they were saved with.
					competitionData.CountryId = this.MainPlayer.Country.Data.HashCode;
				}
				
				string competitionTemplate = competitionData.Template;
				
				// Template is the simple class name inside the FootballManagement namespace.
				// Type.GetType with a namespace-qualified name only searches the calling assembly
				// and the core library, and a template naming no type is skipped without creating
				// an evaluator entry.
				var type = Type.GetType("FootballManagement." + competitionTemplate);
				if (type != null)
				{
					var constructorParameters = new object[] { competitionData };
					System.Type[] constructorTypeParameters = new System.Type[] { typeof(CompetitionData) };
					// A constructor taking exactly one CompetitionData is preferred, so the object
					// starts from this data; otherwise the parameterless constructor is used. If
					// neither exists, Activator.CreateInstance throws.
					var constructor = type.GetConstructor(constructorTypeParameters);
					Competition competition;
					if (constructor != null)
					{
						competition = (Competition) Activator.CreateInstance(type, constructorParameters);
					}
					else
					{
						competition = (Competition) Activator.CreateInstance(type);
					}
					// Called once per saver entry, so a competition with several versions calls
					// SetCompetition once per version, each time with its own Version number.
					MatchesGenerationEvaluator.Instance.SetCompetition(competitionData.HashCode, competition, competitionData.Version);
				}
			}
		}
		
		/// <summary>
		/// Runs two passes over all countries. The first makes sure each non-Global country has a
		/// division 1 league in the current year's competitions version. The second adds a national
		/// cup where divisions 1 and 2 exist but no cup ends in the current calendar year.
		/// </summary>
		private void CompetitionsAutoGeneration()
		{
			foreach (KeyValuePair<int, Country> item in countries)
			{
				Country country = item.Value;
				
				if (country.Data.ID != "Global")		// global country does not have any football league
				{
					
					//controlla quali leghe ci sono in una nazione e se non ci sono, genera
					List<CompetitionData> compsWithLevel1InThisCountry = GetLeaguesByCountryDivisionNumber(country.Data.HashCode, 1,
					                                                                                      CompetitionType.League, selectedGame.CurrentYearCompetitionsVersion);

					
					// No division 1 league exists for this country in the current version, so a
					// LeagueA is generated; its id is the country ID followed by "A".
					if (compsWithLevel1InThisCountry.Count == 0)
					{ 
						string fullId = country.Data.ID + "A";
						int idHash = fullId.GetHashCode();
						
						// Looks for clubs already assigned to that league id at year index 1.
						// Because GetClubsInLeague returns an empty list when the id is not yet a
						// known competition, a league that has never existed always gets the
						// 20-club constructor.
						List< Team> clubsAlreadyInLeague = GetClubsInLeague(idHash, 1);
						LeagueA league;
						// The club count is passed only when no clubs exist, and
						// RuntimeGenerateClubs below runs under the same condition, so existing
						// clubs are kept rather than created again.
						if (clubsAlreadyInLeague.Count == 0)
						{
							int numberOfClubs = 20;
							league = new LeagueA(country.Data.ID, numberOfClubs);
						}
						else
						{
							league = new LeagueA(country.Data.ID);
						}
						
						CompetitionData competitionData = league.GenerateCompetitionData();
						// The generated data is appended to competitionsSaver.ItemList as well as
						// to the in-memory table, so the next InitCompetitions finds it there.
						competitionsSaver.ItemList.Add(competitionData);				
						
						if (! competitions.ContainsKey(competitionData.HashCode))
						{
							competitions.Add(competitionData.HashCode, new CompetitionDataVersions());
						}
						competitions[competitionData.HashCode].AddCompetitionVersion(competitionData);
                      

						// The league is registered with version 1 no matter which version number
						// the lookup above used.
						MatchesGenerationEvaluator.Instance.SetCompetition(competitionData.HashCode, league, 1);
						
						if (clubsAlreadyInLeague.Count == 0)
						{
							league.RuntimeGenerateClubs();
						}

					}
				}
			}
			
			// Runs after the first loop, so leagues generated there already count as division 1
			// leagues for the cup check.
			foreach (KeyValuePair<int, Country> item in countries)
			{
				Country country = item.Value;
				
				// NATIONAL CUP GENERATION
				int selectedGameYear = selectedGame.CurrentCalendarTime.year;
				int selectedGameVersion = selectedGame.CurrentYearCompetitionsVersion;
				List<CompetitionData> leaguesWithDivision1 = GetLeaguesByCountryDivisionNumber(country.Data.HashCode, 1,
	                                                    CompetitionType.League, selectedGameVersion);
				List<CompetitionData> leaguesWithDivision2 = GetLeaguesByCountryDivisionNumber(country.Data.HashCode, 2,
	                                                    CompetitionType.League, selectedGameVersion);
				// Cups are looked up by final year, while the leagues above are matched by the
				// current year's competitions version number.
				List<CompetitionData> nationalCupsInCountry = GetCompetitionsOfType(country.Data.HashCode, CompetitionType.NationalClubsCup,
                                                  selectedGameYear);
				
	
				// A cup is generated only when the country has at least one division 1 and one
				// division 2 league and no NationalClubsCup whose final-year version matches the
				// current year.
				if (leaguesWithDivision1.Count > 0 && leaguesWithDivision2.Count > 0 && 
					nationalCupsInCountry.Count == 0 )
				{
					NationalCup nationalCup = new NationalCup(country.Data.ID);
					CompetitionData competitionData = nationalCup.GenerateCompetitionData();						
					// Uses Add without a ContainsKey check, so it throws if the cup's HashCode is
					// already a key, for example when a cup exists only under a different final
					// year.
					competitions.Add(competitionData.HashCode, new CompetitionDataVersions());
					competitions[competitionData.HashCode].AddCompetitionVersion(competitionData);
					MatchesGenerationEvaluator.Instance.SetCompetition(competitionData.HashCode, nationalCup, 1);
				}
			}
			
		}

		/// <summary>
		/// Rebuilds the instance dictionary from the saver and initializes each scheduler as it is
		/// added; a duplicate HashCode makes Add throw part-way through.
		/// </summary>
		public void InitCompetitionsInstances()
		{
			competitionsInstances.Clear();
			for (int i = 0; i < competitionsInstancesSaver.ItemList.Count; ++i)
			{
				CompetitionInstanceData competitionInstanceData = (CompetitionInstanceData)competitionsInstancesSaver.ItemList[i];

				competitionsInstances.Add(competitionInstanceData.HashCode, competitionInstanceData);
				competitionInstanceData.InitScheduler();
			}
		}
		/// <summary>
		/// Adds a single instance without calling InitScheduler; a duplicate HashCode throws from
		/// Add.
		/// </summary>
		public void InitCompetition(CompetitionInstanceData competitionInstanceData)
		{
			competitionsInstances.Add(competitionInstanceData.HashCode, competitionInstanceData);
		}
		
		/// <summary>
		/// Only empties the dictionary; players come back through AddPlayer, and mainPlayer is not
		/// reset.
		/// </summary>
		public void InitPlayers()
		{
			players.Clear();	
		}
		
		/// <summary>
		/// Removal happens on the contract's player; the contracts dictionary here is not touched.
		/// </summary>
		public void RemovePlayerContract(PlayerContract contract)
		{
			contract.Player.RemoveContract(contract);
		}
		
		/// <summary>
		/// Removes every contract first and only then sends SendFailedAllNegotiatingContractsEvent
		/// to the collected players. Players are gathered with AddIfNew, so a player with several
		/// contracts in the list appears in notifCompletedPlayers by that rule.
		/// </summary>
		public void RemovePlayerContracts(List<PlayerContract> contractsToRemove)
		{
			List<Player> notifCompletedPlayers = new List<Player>();
			for (int i = 0; i < contractsToRemove.Count; ++i)
			{
				PlayerContract contract = contractsToRemove[i];
				notifCompletedPlayers.AddIfNew(contract.Player);
				contract.Player.RemoveContract(contract);
			}
			
			// notify the players about the result
			for (int i = 0; i < notifCompletedPlayers.Count; ++i)
			{
				notifCompletedPlayers[i].SendFailedAllNegotiatingContractsEvent();
			}
		}
		
		/// <summary>
		/// Throws from Add if a player with the same HashCode is already stored, before any main
		/// player handling happens.
		/// </summary>
		public void AddPlayer(Player player)
		{
			players.Add(player.Data.HashCode, player);
			
			// The main player is recognised only by the literal ID "MainPlayer"; adding another
			// player with that ID replaces mainPlayer and raises OnMainPlayerChange again.
			if (player.Data.ID == "MainPlayer")
			{
				mainPlayer = player;
				// The update handler is attached only while the main player's data is not
				// initialized, so it is there to copy the country once the personal details are
				// first set.
				if (!mainPlayer.Data.IsInitialized)
				{
					mainPlayer.OnUpdate += HandleMainPlayerOnUpdate;
				}
				
				if (OnMainPlayerChange != null)
				{
					OnMainPlayerChange();
				}
			}
		}

		public void AddContract(PlayerContract contract)
		{
		}
		
		public void AddTeam(Team team)
		{
			teams.Add(team.Data.HashCode, team);
		}
		
		/// <summary>
		/// On the first Personal change it copies the main player's CountryId to every loaded
		/// street club, to all versions of the Favelas and Street competitions, and then detaches
		/// itself, so later Personal changes do nothing here.
		/// </summary>
		private void HandleMainPlayerOnUpdate(Player.PlayerChangeType changeType)
		{
			if (changeType == Player.PlayerChangeType.Personal)
			{
				//Assign player's country to Favelas teams, Favelas competition
				List<Team> streetClubs = GetStreetClubs();
				for (int i = 0; i < streetClubs.Count; ++i)
				{
					Team c = streetClubs[i];
					c.Data.CountryId = MainPlayer.Data.CountryId;
					c.InitReferences();
				}
				
				// The competitions indexer throws KeyNotFoundException if the Favelas or Street
				// league id has not been loaded into competitions.
				foreach (CompetitionData item in competitions[StaticConf.Management.LeagueIds.Favelas].GetAllCompetitions())
				{
					item.CountryId = MainPlayer.Data.CountryId;
				}
				
				//Assign player's country to street competition
				foreach (CompetitionData item in competitions[StaticConf.Management.LeagueIds.Street].GetAllCompetitions())
				{
					item.CountryId = MainPlayer.Data.CountryId;
				}
				
				mainPlayer.OnUpdate -= HandleMainPlayerOnUpdate;
			}
		}
		
		/// <summary>
		/// Returns null for an unknown id instead of throwing; GetCountryById,
		/// GetPlayerContractById, GetCompetitionInstanceById and the item and sponsor lookups
		/// follow the same rule.
		/// </summary>
		public Player GetPlayerById(int id)
		{
			if (players.ContainsKey(id))
			{
				return players[id];
			}
			
			return null;
		}
		
		/// <summary>
		/// Matches the string ID by a linear scan of all countries; GetCountryById is the keyed
		/// lookup by hash code.
		/// </summary>
		public Country GetCountryByFullId(string fullId)
		{
			foreach(KeyValuePair<int, Country> item in countries)
			{
				if(item.Value.Data.ID == fullId)
				{
					return item.Value;
				}
			}
			
			
			return null;
		}
		
		public Country GetCountryById(int id)
		{
			if (countries.ContainsKey(id))
			{
				return countries[id];
			}
			
			return null;
		}
		
		/// <summary>
		/// Never triggers loading: returns null when the team is not in memory.
		/// GetAlreadyLoadedTeamById below throws KeyNotFoundException in the same case.
		/// </summary>
		public Team GetTeamByIdOnlyIfAlreadyLoaded(int id)
		{
			if (teams.ContainsKey(id))
			{
				return teams[id];
			}
			
			return null;
		}
		/// <summary>
		/// The reaction decides what happens when the team is not in memory. LoadTeamsAsset loads
		/// the team's asset through DataScopeTracker, GenerateTemporary creates a placeholder team,
		/// and ReturnNull returns null.
		/// </summary>
		public Team GetTeamById(TeamId id, TeamNotFoundReaction reaction)
		{
			if (teams.ContainsKey(id.teamId))
				return teams[id.teamId];

			// reaction when team is not already loaded
			if (reaction == TeamNotFoundReaction.LoadTeamsAsset)
			{
				// Teams are loaded by the asset of id.countryId, so every team in that asset
				// enters the dictionary, not just the one requested.
				DataScopeTracker.Instance.LoadTeamsInAssetId(id.countryId);
				
				// try again after the reload
				if (!teams.ContainsKey(id.teamId))
				{
					// One more load of the same asset is tried if the team is still missing after
					// the first.
					DataScopeTracker.Instance.LoadTeamsInAssetId(id.countryId);
				}
				
				// If the team is still missing after two loads, the indexer throws
				// KeyNotFoundException rather than returning null.
				return teams[id.teamId];
			}
			else if (reaction == TeamNotFoundReaction.GenerateTemporary)
			{
				return GenerateTemporaryTeam(id);
			}
			
			return null;	// or in case of reaction == TeamNotFoundReaction.ReturnNull
		}
		
		public Team GetAlreadyLoadedTeamById(int id)
		{
			return teams[id];
		}
		
		/// <summary>
		/// The placeholder is stored in teams under id.teamId, so later lookups of that id return
		/// it instead of loading the real team. It is only reached after ContainsKey failed, so Add
		/// does not collide.
		/// </summary>
		private Team GenerateTemporaryTeam(TeamId id)
		{
			Team team = new Team(id);
			teams.Add(id.teamId, team);
			return team;
		}
		
		/// <summary>
		/// Teams that come back null are dropped, so with ReturnNull the result can be shorter than
		/// ids and its indexes need not match the input.
		/// </summary>
		public List<Team> GetTeamsByIds(List<TeamId> ids, TeamNotFoundReaction reaction)
		{
			List<Team> retList = new List<Team>();
			
			for (int i = 0; i < ids.Count; i++)
			{
				Team team = GetTeamById(ids[i], reaction);
				if (team != null)
					retList.Add(team);
			}
			
			return retList;
		}
		
		/// <summary>
		/// Converts teams back to ids in the same order; this parameter hides the teams field
		/// inside the method.
		/// </summary>
		public List<TeamId> GetTeamsIds(List<Team> teams)
		{
			List<TeamId> retIds = new List<TeamId>();
			for (int i = 0; i < teams.Count; i++)
			{
				TeamId id = teams[i].Data.CompleteId;

				retIds.Add(id);
			}
			
			return retIds;
		}
		
		public List<Country> GetCountriesByConfederation(FootballConfederation confederation)
		{
			List<Country> countriesInConfederation = new List<Country>();
			foreach(KeyValuePair<int, Country> item in countries)
			{
				if(item.Value.Data.Confederation == confederation)
				{
					countriesInConfederation.Add(item.Value);
				}
			}
			
			return countriesInConfederation;
		}
		
		/// <summary>
		/// Each entry is the country's hash code turned into decimal text, not its ID string.
		/// </summary>
		public List<string> GetCountriesIDByConfederation(FootballConfederation confederation)
		{
			List<string> countriesIDInConfederation = new List<string>();
			foreach(KeyValuePair<int, Country> item in countries)
			{
				if(item.Value.Data.Confederation == confederation)
				{
					countriesIDInConfederation.Add(item.Value.Data.HashCode.ToString());
				}
			}
			
			return countriesIDInConfederation;
		}

		
		/// <summary>
		/// Requires both the confederation and the zone to match; the one-argument overload above
		/// ignores the zone.
		/// </summary>
		public List<Country> GetCountriesByConfederation(FootballConfederation confederation, CountryZone zone)
		{
			List<Country> countriesInConfederation = new List<Country>();
			foreach(KeyValuePair<int, Country> item in countries)
			{
				if(item.Value.Data.Confederation == confederation && item.Value.Data.Zone == zone)
				{
					countriesInConfederation.Add(item.Value);
				}
			}
			
			return countriesInConfederation;
		}
		
		/// <summary>
		/// Searches only teams already in memory and returns the first name match in dictionary
		/// enumeration order, which is not guaranteed when names repeat.
		/// </summary>
		public Team GetTeamByName(string name)
		{
			foreach(KeyValuePair<int, Team> item in teams)
			{
				if (item.Value.Data.Name == name)
				{
					return item.Value;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns null only when the id is unknown; which version counts as latest is decided
		/// inside CompetitionDataVersions.
		/// </summary>
		public CompetitionData GetCompetitionByIdLatestVersion(int id)
		{
			if (competitions.ContainsKey(id))
			{
				return competitions[id].LatestVersion;
			}
			
			return null;
		}
		
		public CompetitionData GetCompetitionByIdVersionForFinalYear(int id, int year)
		{
			if (competitions.ContainsKey(id))
			{
				return competitions[id].GetCompetitionVersionForFinalYear(year);
			}
			
			return null;
		}
		
		/// <summary>
		/// Returns the stored list itself, not a copy, so changes to it change the group index. The
		/// id is the hash code of the group name string.
		/// </summary>
		public List<CompetitionData> GetGroupCompetitions(int id)
		{
			if (competitionsGroups.ContainsKey(id))
			{
				return competitionsGroups[id];
			}
			
			return null;
		}
		
		
		/// <summary>
		/// A country counts as having leagues when its LowestLeagues property is non-null.
		/// </summary>
		public List<Country> GetCountriesWithLeagues(FootballConfederation confederation)
		{
			List<Country> retCountries = new List<Country>();
			List<Country> possibleCountries = GetCountriesByConfederation(confederation);
			for (int i = 0; i < possibleCountries.Count; ++i)
			{
				Country country = possibleCountries[i];
				if (country.LowestLeagues != null)
				{
					retCountries.Add(country);
				}
			}
			return retCountries;
		}
		
		public List<CompetitionData> GetCountryLowestDivisionLeagues(Country country, CompetitionType competitionType, int versionNumber)
		{
			return GetCountryLowestDivisionLeagues(country.Data.HashCode, competitionType, versionNumber);
		}
		
		/// <summary>
		/// Keeps the matching competitions with the highest LeagueDivisionNumber, starting from 0.
		/// Example: divisions 1, 3, 2, 3 in enumeration order give 1 kept, then cleared for 3, 2
		/// skipped, then the second 3 added, so the two division 3 leagues are returned. Divisions
		/// below 0 are never kept.
		/// </summary>
		public List<CompetitionData> GetCountryLowestDivisionLeagues(int countryId, CompetitionType competitionType, int versionNumber)
		{
			List<CompetitionData> possibleLeaguesInCountry = new List<CompetitionData>();
			int currentLowestDivision = 0;
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData currentCompetitionData = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (currentCompetitionData.CountryId == countryId && currentCompetitionData.Type == competitionType)		// available leagues events
				{
					// current competition is a lower division one
					if (currentCompetitionData.LeagueDivisionNumber == currentLowestDivision)
					{
						possibleLeaguesInCountry.Add(currentCompetitionData);
					}
					else if (currentCompetitionData.LeagueDivisionNumber > currentLowestDivision)
					{
						currentLowestDivision = currentCompetitionData.LeagueDivisionNumber;
						possibleLeaguesInCountry.Clear();
						possibleLeaguesInCountry.Add(currentCompetitionData);
					}
				}
			}
			
			return possibleLeaguesInCountry;
		}
		
		public List<CompetitionData> GetLeaguesByCountryDivisionNumber(Country country, int divisionNumber, CompetitionType competitionType, int versionNumber)
		{
			return GetLeaguesByCountryDivisionNumber(country.Data.HashCode, divisionNumber, competitionType, versionNumber);
		}
		
		/// <summary>
		/// Filters the chosen version of every competition by country, type and exact
		/// LeagueDivisionNumber; the result is in dictionary enumeration order.
		/// </summary>
		public List<CompetitionData> GetLeaguesByCountryDivisionNumber(int countryId, int divisionNumber, CompetitionType competitionType, int versionNumber)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.CountryId == countryId && competition.Type == competitionType && competition.LeagueDivisionNumber == divisionNumber)
					leagues.Add(competition);
			}
			return leagues;
		}

		public List<string> GetLeaguesNameByCountryDivisionNumber(int countryId, int divisionNumber, CompetitionType competitionType, int versionNumber)
		{
			List<string> leagues = new List<string>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.CountryId == countryId && competition.Type == competitionType && competition.LeagueDivisionNumber == divisionNumber)
					leagues.Add(competition.ShortName);
			}
			return leagues;
		}

		public List<CompetitionData> GetLeaguesByCountryDivisionNumberWithVersionNumber(int countryId, int divisionNumber, CompetitionType competitionType, int versionNumber)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.CountryId == countryId && competition.Type == competitionType && competition.LeagueDivisionNumber == divisionNumber)
					leagues.Add(competition);
			}
			return leagues;
		}
		
		/// <summary>
		/// Chooses each competition's version by initial year rather than by version number, and
		/// returns matches unsorted.
		/// </summary>
		public List<CompetitionData> GetUnsortedLeaguesInCountry(int countryId, CompetitionType competitionType, int versionYear)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionForInitialYear(versionYear);
				if (competition.CountryId == countryId && competition.Type == competitionType)
                    leagues.Add(competition);
            }
            return leagues;
		}
		
		
		/// <summary>
		/// Sorts ascending by LeagueDivisionNumber, so division 1 comes before division 2;
		/// List.Sort does not keep the order of leagues with equal numbers.
		/// </summary>
		public List<CompetitionData> GetLeaguesInCountry(int countryId, CompetitionType competitionType, int versionNumber)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.CountryId == countryId && competition.Type == competitionType)
					leagues.Add(competition);
			}
			leagues.Sort((CompetitionData c1, CompetitionData c2) => c1.LeagueDivisionNumber.CompareTo(c2.LeagueDivisionNumber));
			return leagues;
		}
		
		/// <summary>
		/// Only teams already in memory are returned; unlike GetNationalTeams, nothing is loaded
		/// first.
		/// </summary>
		public List<Team> GetClubs()
		{
			List<Team> clubs = new List<Team> ();
			foreach (KeyValuePair<int, Team> team in teams)
			{
				if (team.Value.Data.Type == TeamType.Club)
					clubs.Add (team.Value);
			}
			return clubs;
		}

		public List<Team> GetStreetClubs()
		{
			List<Team> clubs = new List<Team> ();
			foreach (KeyValuePair<int, Team> team in teams)
			{
				if (team.Value.Data.Type == TeamType.Street)
					clubs.Add (team.Value);
			}
			return clubs;
		}
		
		public List<Team> GetClubs(Country country)
		{
			return GetClubs(country.Data);
		}
		
		public List<Team> GetClubs(CountryData country)
		{
			return GetClubs(country.HashCode);
		}
		
		public List<Team> GetClubs(int countryId)
		{
			List<Team> clubs = new List<Team> ();
			foreach (KeyValuePair<int, Team> team in teams)
			{
				if (team.Value.Data.Type == TeamType.Club && team.Value.Data.CountryId == countryId)
					clubs.Add (team.Value);
			}
			return clubs;
		}

		/// <summary>
		/// LoadAllNationals runs first so that every national team is in memory before the scan;
		/// only TeamType.National is returned, not under-age national teams.
		/// </summary>
		public List<Team> GetNationalTeams()
		{
			DataScopeTracker.Instance.LoadAllNationals();
			List<Team> nationalTeams = new List<Team> ();
			foreach (KeyValuePair<int, Team> team in teams)
			{
				if (team.Value.Data.Type == TeamType.National)
					nationalTeams.Add (team.Value);
			}
			return nationalTeams;
		}
		
		public List<Player> GetTeamPlayers(Team team)
		{
			return GetTeamPlayers(team.Data);		
		}
		
		public List<Player> GetTeamPlayers(TeamData team)
		{
			return GetTeamPlayers(team.CompleteId);
		}
		
		/// <summary>
		/// Players without a signed club contract are skipped; the rest are kept when the
		/// contract's contractorId equals teamId.
		/// </summary>
		public List<Player> GetTeamPlayers(TeamId teamId)
		{
			List<Player> teamPlayers = new List<Player>();
			foreach (KeyValuePair<int, Player> pair in players)
			{
				PlayerContract contract = pair.Value.SignedClubContract;
				if (contract != null)
				{
					if (contract.Data.contractorId == teamId)
						teamPlayers.Add (pair.Value);
				}
			}
			return teamPlayers;
		}
		
		/// <summary>
		/// Random.Range with int arguments excludes the maximum, so an index from 0 to Count minus
		/// 2 is drawn. If it lands on the excluded country, the next key is taken. Example: 5
		/// countries draws 0 to 3; drawing 2 when key 2 is excluded returns key 3.
		/// </summary>
		public Country RandomCountryExcluding(Country excludeCountry)
		{
			int numCountries = countries.Count - 1;
			int randCountry = UnityEngine.Random.Range(0, numCountries);
			
			List<int> keys = new List<int>(countries.Keys);
			
			if(keys[randCountry] == excludeCountry.Data.HashCode)
			{
				++randCountry;
			}
			
			return countries[keys[randCountry]];
		}
		
		/// <summary>
		/// Draws among countries that have leagues in the given division, with the same
		/// skip-one-ahead rule as RandomCountryExcluding. An empty candidate list makes the indexer
		/// throw ArgumentOutOfRangeException.
		/// </summary>
		public Country RandomCountryExcludingAndWithLeaguesInDivision(Country excludeCountry, int divisionNumber, CompetitionType leagueType, int versionNumber)
		{
			List<Country> possibleCountries = CountriesWithLeaguesInDivision(divisionNumber, leagueType, versionNumber);
			
			int numCountries = possibleCountries.Count - 1;
			int randCountry = UnityEngine.Random.Range(0, numCountries);
			
			if(possibleCountries[randCountry].Data.HashCode == excludeCountry.Data.HashCode)
			{
				++randCountry;
			}
			
			return possibleCountries[randCountry];
		}
		
		/// <summary>
		/// Scans every country, including Global, and keeps those for which
		/// GetLeaguesByCountryDivisionNumber finds at least one league.
		/// </summary>
		public List<Country> CountriesWithLeaguesInDivision(int divisionNumber, CompetitionType leagueType, int versionNumber)
		{
			List<Country> possibleCountries = new List<Country>();
			foreach (KeyValuePair<int, Country> pair in countries)
			{
				Country country = pair.Value;

				List<CompetitionData> leaguesInDivision = GetLeaguesByCountryDivisionNumber(country, divisionNumber, leagueType, versionNumber);
				if (leaguesInDivision.Count > 0)
				{
					possibleCountries.Add(country);
				}
			}
			return possibleCountries;
		}
		
		public List<PlayerContract> GetPlayerContracts(Player player)
		{
			return GetPlayerContracts(player.Data);
		}
		
		public List<PlayerContract> GetPlayerContracts(PlayerData player)
		{
			return GetPlayerContracts(player.HashCode);
		}
		
		public PlayerContract GetPlayerContractById(int id)
		{
			if (contracts.ContainsKey(id))
			{
				return contracts[id];
			}
			return null;
		}
		
		/// <summary>
		/// Scans the contracts dictionary by playerId; ClearContracts empties that dictionary, and
		/// this method then returns an empty list.
		/// </summary>
		public List<PlayerContract> GetPlayerContracts(int playerId)
		{
			List<PlayerContract> playerContracts = new List<PlayerContract>();
			foreach (KeyValuePair<int, PlayerContract> pair in contracts)
			{
				if (pair.Value.Data.playerId == playerId)
				{
					playerContracts.Add(pair.Value);
				}
			}
			return playerContracts;
		}
		
		/// <summary>
		/// Selects by Type League, while the prestige queries below select by MacroType League.
		/// </summary>
		public List<CompetitionData> GetLeagues(int versionNumber)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.Type == CompetitionType.League)
					leagues.Add(competition);
			}
			return leagues;
		}
		
		public List<CompetitionData> GetFeederLeagues(int versionNumber)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.Type == CompetitionType.FeederLeague)
					leagues.Add(competition);
			}
			return leagues;
		}
		
		public List<CompetitionData> GetCompetitionsOfType(Country country, CompetitionType type, int versionYear)
		{
			return GetCompetitionsOfType(country.Data, type, versionYear);
		}
		
		public List<CompetitionData> GetCompetitionsOfType(CountryData country, CompetitionType type, int versionYear)
		{
			return GetCompetitionsOfType(country.HashCode, type, versionYear);
		}
		
		/// <summary>
		/// Chooses each competition's version by final year, so a competition whose final-year
		/// version differs from the current version number can still match here.
		/// </summary>
		public List<CompetitionData> GetCompetitionsOfType(int countryId, CompetitionType type, int versionYear)
		{
			List<CompetitionData> competitionsOfType = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionForFinalYear(versionYear);
				if (competition.Type == type && competition.CountryId == countryId)
				{
					competitionsOfType.Add(competition);
				}
			}
			return competitionsOfType;
		}
		
		/// <summary>
		/// Filters by confederation instead of country, so competitions of all countries in that
		/// confederation can match.
		/// </summary>
		public List<CompetitionData> GetCompetitionsOfType(FootballConfederation confederation, CompetitionType type, int versionYear)
		{
			List<CompetitionData> competitionsOfType = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionForFinalYear(versionYear);

				if (competition.Type == type && competition.Confederation == confederation)
				{
					competitionsOfType.Add(competition);
				}
			}
			return competitionsOfType;
		}
		
		public List<CompetitionData> GetCompetitionsOfType(Country country, CompetitionType type, int level, int versionYear)
		{
			return GetCompetitionsOfType(country.Data, type, level, versionYear);
		}
		
		public List<CompetitionData> GetCompetitionsOfType(CountryData country, CompetitionType type, int level, int versionYear)
		{
			return GetCompetitionsOfType(country.HashCode, type, level, versionYear);
		}
		
		/// <summary>
		/// Keeps competitions of Type League for the country whose Level equals level, using the
		/// final-year version.
		/// </summary>
		public List<CompetitionData> GetCompetitionsOfType(int countryId, CompetitionType type, int level, int versionYear)
		{
			List<CompetitionData> competitionsOfType = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionForFinalYear(versionYear);
				if (competition.Type == CompetitionType.League && 
				    competition.CountryId == countryId && 
				    competition.Level == level )
				{
					competitionsOfType.Add(competition);
				}
			}
			return competitionsOfType;
		}

		public List<CompetitionInstanceData> GetCompetitionInstances(CompetitionData competition)
		{
			return GetCompetitionInstances(competition.HashCode);
		}
		
		public List<CompetitionInstanceData> GetCompetitionInstances(CompetitionData competition, CompetitionStatus status)
		{
			return GetCompetitionInstances(competition.HashCode, status);
		}
		
		public List<CompetitionInstanceData> GetCompetitionInstances(CompetitionData competition, params CompetitionStatus[] statuses)
		{
			return GetCompetitionInstances(competition.HashCode, statuses);
		}
		
		/// <summary>
		/// Keeps instances whose Status is any of statuses, so an empty array returns an empty
		/// list. A call with only competitionId picks the overload without statuses, and a single
		/// status picks the one-status overload.
		/// </summary>
		public List<CompetitionInstanceData> GetCompetitionInstances(int competitionId, params CompetitionStatus[] statuses)
		{
			List<CompetitionInstanceData> result = new List<CompetitionInstanceData>();
			foreach (KeyValuePair<int, CompetitionInstanceData> pair in competitionsInstances)
			{
				CompetitionInstanceData competitionIstance = pair.Value;
				if (competitionIstance.CompetitionId == competitionId && Array.Exists(statuses, status => status == competitionIstance.Status))
				{
					result.Add(competitionIstance);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns every instance of the competition, whatever its status, in dictionary
		/// enumeration order.
		/// </summary>
		public List<CompetitionInstanceData> GetCompetitionInstances(int competitionId)
		{
			List<CompetitionInstanceData> result = new List<CompetitionInstanceData>();
			foreach (KeyValuePair<int, CompetitionInstanceData> pair in competitionsInstances)
			{
				CompetitionInstanceData competition = pair.Value;
				if (competition.CompetitionId == competitionId)
				{
					result.Add(competition);
				}
			}
			return result;
		}
		
		public List<CompetitionInstanceData> GetCompetitionInstances(int competitionId, CompetitionStatus status)
		{
			List<CompetitionInstanceData> result = new List<CompetitionInstanceData>();
			foreach (KeyValuePair<int, CompetitionInstanceData> pair in competitionsInstances)
			{
				CompetitionInstanceData competition = pair.Value;
				if (competition.CompetitionId == competitionId && competition.Status == status)
				{
					result.Add(competition);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns the first instance whose InitialPhaseYear matches, or null; the overloads below
		/// match on Year instead.
		/// </summary>
		public CompetitionInstanceData GetCompetitionInstanceByInitialPhaseYear(int competitionId, int year)
		{
			List<CompetitionInstanceData> competitionsInstances = GetCompetitionInstances(competitionId);
			for (int i = 0; i < competitionsInstances.Count; ++i)
			{
				CompetitionInstanceData compInstance = competitionsInstances[i];
				if (compInstance.InitialPhaseYear == year)
				{
					return compInstance;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Sorts a fresh list descending by Year and returns its first entry. Example: Years 2019,
		/// 2021, 2020 return the 2021 instance. Which one of several instances with the same Year
		/// wins is not fixed.
		/// </summary>
		public CompetitionInstanceData GetMostRecentCompetitionInstance(int competitionId, int year)
		{
			List<CompetitionInstanceData> competitionsInstances = GetCompetitionInstances(competitionId);
			if (competitionsInstances.Count > 0)
			{
				competitionsInstances.Sort((CompetitionInstanceData ci1, CompetitionInstanceData ci2) => ci2.Year.CompareTo(ci1.Year));
				return competitionsInstances[0];
			}
			return null;
		}
		
		/// <summary>
		/// Returns only the first instance whose Year matches;
		/// GetCompetitionsInstancesByFinalPhaseYear returns all of them.
		/// </summary>
		public CompetitionInstanceData GetCompetitionInstanceByFinalPhaseYear(int competitionId, int year)
		{
			List<CompetitionInstanceData> competitionsInstances = GetCompetitionInstances(competitionId);
			for (int i = 0; i < competitionsInstances.Count; ++i)
			{
				CompetitionInstanceData compInstance = competitionsInstances[i];
				if (compInstance.Year == year)
				{
					return compInstance;
				}
			}
			return null;
		}
		
		public List<CompetitionInstanceData> GetCompetitionsInstancesByFinalPhaseYear(int competitionId, int year)
		{
			List<CompetitionInstanceData> result = new List<CompetitionInstanceData>();
			List<CompetitionInstanceData> competitionsInstances = GetCompetitionInstances(competitionId);
			for (int i = 0; i < competitionsInstances.Count; ++i)
			{
				CompetitionInstanceData compInstance = competitionsInstances[i];
				if (compInstance.Year == year)
				{
					result.Add(compInstance);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns the ID strings of the matching instances, not their hash codes.
		/// </summary>
		public List<string> GetCompetitionsInstancesFullIds(int competitionId, int year)
		{
			List<string> result = new List<string>();
			List<CompetitionInstanceData> competitionsInstances = GetCompetitionInstances(competitionId);
			for (int i = 0; i < competitionsInstances.Count; ++i)
			{
				CompetitionInstanceData compInstance = competitionsInstances[i];
				if (compInstance.Year == year)
				{
					result.Add(compInstance.ID);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Tries prefix plus 1 up to prefix plus 1000 and stops at the first id whose hash code has
		/// no stored instance. Example: with X1 and X2 taken, prefix "X" gives "X3". If all 1000
		/// are taken, the loop ends holding prefix plus 1000.
		/// </summary>
		public string GetFirstFreeCompetitionIstanceFullId(string prefix)
		{
			int max = 1000;
			string id = null;
			for (int i = 1; i <= max; i++)
			{
				id = prefix + i;
				if (GetCompetitionInstanceById(id.GetHashCode()) == null)
				{
					break;
				}
			}
			return id;
		}
		
		/// <summary>
		/// Returns an empty list if leagueId is not a known competition. Otherwise it loads the
		/// league's teams and keeps loaded, scheduled clubs whose league id for the given year is
		/// leagueId.
		/// </summary>
		public List<Team> GetClubsInLeague(int leagueId, int year)
		{
			List<Team> clubsInLeague = new List<Team>();
			CompetitionData competition = GetCompetitionByIdLatestVersion(leagueId);
			if (competition != null)
			{
				DataScopeTracker.Instance.LoadTeamsInLeague(competition);
				foreach (KeyValuePair<int, Team> pair in teams)
				{
					if (pair.Value.DataHaveBeenLoaded && pair.Value.Data.Schedule && pair.Value.Data.MacroType == TeamMacroType.Club)
					{
						if (pair.Value.Data.GetLeagueIdInYear(year).leagueId == leagueId)
						{
							clubsInLeague.Add (pair.Value);
						}
					}
				}
			}
			return clubsInLeague;
		}
		public List<string> GetClubsNameInLeague(int leagueId, int year)
		{
			List<string> clubsInLeague = new List<string>();
			CompetitionData competition = GetCompetitionByIdLatestVersion(leagueId);
			if (competition != null)
			{
				DataScopeTracker.Instance.LoadTeamsInLeague(competition);
				foreach (KeyValuePair<int, Team> pair in teams)
				{
					if (pair.Value.DataHaveBeenLoaded && pair.Value.Data.Schedule && pair.Value.Data.MacroType == TeamMacroType.Club)
					{
						if (pair.Value.Data.GetLeagueIdInYear(year).leagueId == leagueId)
						{
							clubsInLeague.Add (pair.Value.Data.Name);
						}
					}
				}
			}
			return clubsInLeague;
		}

		
		/// <summary>
		/// Keeps the clubs whose prestige is at most the lowest prestige plus maxDeltaPrestige.
		/// Example: prestiges 10, 12, 15, 30 with delta 5 give a cap of 15, so the first three are
		/// returned.
		/// </summary>
		public List<Team> GetClubsInLeague(int leagueId, int year, int maxDeltaPrestige)
		{
			CompetitionData league = GetCompetitionByIdLatestVersion(leagueId);
			DataScopeTracker.Instance.LoadTeamsInLeague(league);
			List<Team> clubsInLeague = GetClubsInLeague(leagueId, year);
			
			clubsInLeague.Sort((Team t1, Team t2) => t1.Prestige.CompareTo(t2.Prestige));
			// An empty league list makes this index throw ArgumentOutOfRangeException.
			int minPrestige = clubsInLeague[0].Prestige;
			
			int maxPrestige = minPrestige + maxDeltaPrestige;
			
			for (int i = 0; i < clubsInLeague.Count; ++i)
			{
				if (clubsInLeague[i].Prestige > maxPrestige)
				{
					// The list is sorted ascending, so every club after the first one over the cap
					// is over it too, and cutting at i drops them all.
					clubsInLeague = clubsInLeague.GetRange(0, i);
					break;
				}
			}
			
			return clubsInLeague;
		}
		
		/// <summary>
		/// Same as the previous overload, but the cap is a fraction of the lowest prestige. The
		/// cast to int truncates, so lowest 15 with 0.3 gives 19.5 and a cap of 19. An empty list
		/// throws at the first index.
		/// </summary>
		public List<Team> GetClubsInLeague(int leagueId, int year, float maxDeltaPrestigePercentage)
		{
			CompetitionData league = GetCompetitionByIdLatestVersion(leagueId);
			DataScopeTracker.Instance.LoadTeamsInLeague(league);
			List<Team> clubsInLeague = GetClubsInLeague(leagueId, year);
			
			clubsInLeague.Sort((Team t1, Team t2) => t1.Prestige.CompareTo(t2.Prestige));
			int minPrestige = clubsInLeague[0].Prestige;
			
			// Clubs are kept while their prestige stays within the lowest prestige plus that
			// fraction of it. Example: lowest 20 with 0.5 gives a cap of 30.
			int maxPrestige = (int)(minPrestige * (1 + maxDeltaPrestigePercentage));
			
			for (int i = 0; i < clubsInLeague.Count; ++i)
			{
				if (clubsInLeague[i].Prestige > maxPrestige)
				{
					clubsInLeague = clubsInLeague.GetRange(0, i);
					break;
				}
			}
			
			return clubsInLeague;
		}
		
		/// <summary>
		/// Looks at next year's league id of every loaded scheduled club, so it finds clubs that
		/// will play in the league next year. Only clubs whose NumLeagueIdsYears is at least that
		/// year value are checked.
		/// </summary>
		public List<Team> GetClubsPromotedOrRelegatedToLeague(int leagueId)
		{
			CompetitionData league = GetCompetitionByIdLatestVersion(leagueId);
			DataScopeTracker.Instance.LoadTeamsInLeague(league);
			
			// Next year is the current calendar year of selectedGame plus 1.
			int year = selectedGame.CurrentCalendarTime.year + 1;
			List<Team> promotedTeams = new List<Team>();
			foreach (KeyValuePair<int, Team> pair in teams)
			{
				if (pair.Value.Data.Schedule
					&& pair.Value.Data.MacroType == TeamMacroType.Club				// since all have Schedule true, we just check this other field
					&& pair.Value.Data.NumLeagueIdsYears >= year)
				{
					if (pair.Value.Data.GetLeagueIdInYear(year).leagueId == leagueId)
					{
						promotedTeams.Add (pair.Value);
					}
				}
			}
			return promotedTeams;
		}
		
		/// <summary>
		/// Uses InLeagueInYear with the year before selectedGame's current calendar year, and,
		/// unlike GetClubsInLeague, checks neither Schedule nor club type.
		/// </summary>
		public List<Team> GetClubsInLeaguePrevYear(int leagueId)
		{
			CompetitionData league = GetCompetitionByIdLatestVersion(leagueId);
			DataScopeTracker.Instance.LoadTeamsInLeague(league);
			List<Team> teamsInLeaguePrevYear = new List<Team>();
			foreach (KeyValuePair<int, Team> pair in teams)
			{
				if (pair.Value.Data.InLeagueInYear(selectedGame.CurrentCalendarTime.year - 1, leagueId))
				{
					teamsInLeaguePrevYear.Add (pair.Value);
				}
			}
			return teamsInLeaguePrevYear;
		}
		
		public CompetitionInstanceData GetCompetitionInstanceById(int id)
		{
			if (competitionsInstances.ContainsKey(id))
			{
				return competitionsInstances[id];
			}
			return null;
		}
		
		/// <summary>
		/// Looks up by HashCode with a linear scan of gamesSaver's items, the same as GetGameById.
		/// </summary>
		public GameData GetGameNumber(int gameNum)
		{
			for (int i = 0; i < gamesSaver.ItemList.Count; ++i)
			{
				GameData game = (GameData)gamesSaver.ItemList[i];
				if (game.HashCode == gameNum)
				{
					return game;
				}
			}
			return null;
		}

		public GameData GetGameById(int id)
		{
			for (int i = 0; i < gamesSaver.ItemList.Count; ++i)
			{
				GameData game = (GameData)gamesSaver.ItemList[i];
				if (game.HashCode == id)
				{
					return game;
				}
			}
			return null;
		}
		
		/// <summary>
		/// The prestige queries check MacroType League, so league-like competitions of any Type
		/// with that macro type are included; both bounds are inclusive.
		/// </summary>
		public List<CompetitionData> GetLeaguesWithMinPrestige(int minPrestige, int versionNumber)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.MacroType == CompetitionMacroType.League &&
				    competition.Prestige >= minPrestige )
				{
					leagues.Add(competition);
				}
			}
			return leagues;
		}
		
		public List<CompetitionData> GetLeaguesWithMaxPrestige(int maxPrestige, int versionNumber)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.MacroType == CompetitionMacroType.League &&
				    competition.Prestige <= maxPrestige )
				{
					leagues.Add(competition);
				}
			}
			return leagues;
		}
		
		public List<CompetitionData> GetLeaguesInPrestigeRange(int minPrestige, int maxPrestige, int versionNumber)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.MacroType == CompetitionMacroType.League &&
				    competition.Prestige >= minPrestige &&
				    competition.Prestige <= maxPrestige )
				{
					leagues.Add(competition);
				}
			}
			return leagues;
		}
		
		/// <summary>
		/// Filters by Type FeederLeague rather than by MacroType, with an inclusive upper prestige
		/// bound.
		/// </summary>
		public List<CompetitionData> GetFeederLeaguesWithMaxPrestige(int maxPrestige, int versionNumber)
		{
			List<CompetitionData> leagues = new List<CompetitionData>();
			foreach (KeyValuePair<int, CompetitionDataVersions> pair in competitions)
			{
				CompetitionData competition = pair.Value.GetCompetitionVersionByNumber(versionNumber);
				if (competition.Type == CompetitionType.FeederLeague &&
				    competition.Prestige <= maxPrestige )
				{
					leagues.Add(competition);
				}
			}
			return leagues;
		}
		
		
		public PlayerItemData GetPlayerItemById(int id)
		{
			if (playerItems.ContainsKey(id))
				return playerItems[id];
			return null;
		}
		
		/// <summary>
		/// Counts the same items GetPlayerItemsByType would return, without building a list.
		/// </summary>
		public int GetNumPlayerItemsByType(ItemType type)
		{
			int numItems = 0;
			foreach (KeyValuePair<int, PlayerItemData> itemData in playerItems)
			{
				if (itemData.Value.Type == type)
					numItems++;
			}
			return numItems;
		}
		
		public List<PlayerItemData> GetPlayerItemsByType(ItemType type)
		{
			List<PlayerItemData> items = new List<PlayerItemData>();
			foreach (KeyValuePair<int, PlayerItemData> itemData in playerItems)
			{
				if (itemData.Value.Type == type)
					items.Add(itemData.Value);
			}
			return items;
		}
		
		public List<PlayerItemData> GetLockedPlayerItems()
		{
			List<PlayerItemData> items = new List<PlayerItemData>();
			foreach (KeyValuePair<int, PlayerItemData> itemData in playerItems)
			{
				if (itemData.Value.Locked)
					items.Add(itemData.Value);
			}
			return items;
		}
		
		public List<PlayerItemData> GetUnlockedPlayerItems()
		{
			List<PlayerItemData> items = new List<PlayerItemData>();
			foreach (KeyValuePair<int, PlayerItemData> itemData in playerItems)
			{
				if (!itemData.Value.Locked)
					items.Add(itemData.Value);
			}
			return items;
		}
		
		public List<PlayerItemData> GetUnlockedPlayerItemsByType(ItemType type)
		{
			List<PlayerItemData> items = new List<PlayerItemData>();
			foreach (KeyValuePair<int, PlayerItemData> itemData in playerItems)
			{
				if (!itemData.Value.Locked && itemData.Value.Type == type)
					items.Add(itemData.Value);
			}
			return items;
		}
		
		public ConsumableData GetConsumableById(int id)
		{
			if (consumables.ContainsKey(id))
				return consumables[id];
			return null;
		}
		
		public List<ConsumableData> GetConsumablesByType(ConsumableType type)
		{
			List<ConsumableData> items = new List<ConsumableData>();
			foreach (KeyValuePair<int, ConsumableData> itemData in consumables)
			{
				if (itemData.Value.Type == type)
					items.Add(itemData.Value);
			}
			return items;
		}
		
		/// <summary>
		/// Checks every match of every phase and group of every instance, whatever its status.
		/// Phase, group and match numbers are stored 1-based. Example: the third match of the
		/// second group in the first phase gets phaseNum 1, groupNum 2, matchNum 3.
		/// </summary>
		public List<Match> GetMatchesInWeek(WeekOfYear week)
		{
			List<Match> matches = new List<Match>();
			foreach (KeyValuePair<int, CompetitionInstanceData> pairCompet in competitionsInstances)
			{
				List<CompetitionInstancePhaseData> phases = new List<CompetitionInstancePhaseData>();
				pairCompet.Value.GetPhases(ref phases);
				for (int i = 0; i < phases.Count; ++i)
				{
					CompetitionInstancePhaseData phase = phases[i];
					for (int j = 0; j < phase.groups.Count; ++j)
					{
						CompetitionInstanceGroup group = phase.groups[j];
						for(int k = 0; k < group.matches.Count; ++k)
						{
							MatchData matchData = group.matches[k];
							if (matchData.calendarTime == week)
							{
								Match match = new Match();
								match.competition = pairCompet.Value;
								match.phaseNum = i+1;
								match.matchData = matchData;
								match.matchNum = k+1;
								match.groupNum = j+1;
								matches.Add(match);
							}
						}
					}
				}
			}
			return matches;
		}
		
		/// <summary>
		/// Only open matches in Running phases of Running instances are considered, and a match is
		/// kept when the player plays for either side.
		/// </summary>
		public List<Match> GetOpenPlayerMatches(Player player)
		{
			List<Match> matches = new List<Match>();
			foreach (KeyValuePair<int, CompetitionInstanceData> pairCompet in competitionsInstances)
			{
				if (pairCompet.Value.Status == CompetitionStatus.Running)
				{
					List<CompetitionInstancePhaseData> phases = new List<CompetitionInstancePhaseData>();
					pairCompet.Value.GetPhases(ref phases);
					for (int i = 0; i < phases.Count; ++i)
					{
						CompetitionInstancePhaseData phase = phases[i];
						if (phase.status == CompetitionStatus.Running)
						{
							for (int j = 0; j < phase.groups.Count; ++j)
							{
								for (int k = 0; k < phase.groups[j].matches.Count; ++k)
								{
									MatchData matchData = phase.groups[j].matches[k];
									if (matchData.open)
									{
										// GenerateTemporary never returns null, so home and away
										// can be dereferenced below, but unknown ids add
										// placeholder teams to the teams dictionary.
										Team home = GetTeamById(matchData.homeTeamId, TeamNotFoundReaction.GenerateTemporary);
										Team away = GetTeamById(matchData.awayTeamId, TeamNotFoundReaction.GenerateTemporary);

										Match match = new Match();
										match.competition = pairCompet.Value;
										match.phaseNum = i+1;
										match.matchData = phase.groups[j].matches[k];
										match.matchNum = k+1;
										match.groupNum = j+1;
										match.matchData = matchData;

										// The away side is checked only when the player is not on
										// the home side, so each match is added once at most.
										if (home.PlayerPlaysHere(player))
											matches.Add(match);
										else if (away.PlayerPlaysHere(player))
											matches.Add(match);
									}
								}
							}
						}
					}
				}
			}
			return matches;
		}


		/// <summary>
		/// Same walk as GetOpenPlayerMatches, but keeps a match when either team has any human
		/// player, as reported by HumanPlayerPlaysHere.
		/// </summary>
		public List<Match> GetOpenHumanPlayersMatches()
		{
			List<Match> matches = new List<Match>();
			foreach (KeyValuePair<int, CompetitionInstanceData> pairCompet in competitionsInstances)
			{
				if (pairCompet.Value.Status == CompetitionStatus.Running)
				{
					List<CompetitionInstancePhaseData> phases = new List<CompetitionInstancePhaseData>();
					pairCompet.Value.GetPhases(ref phases);
					for (int i = 0; i < phases.Count; ++i)
					{
						CompetitionInstancePhaseData phase = phases[i];
						if (phase.status == CompetitionStatus.Running)
						{
							for (int j = 0; j < phase.groups.Count; ++j)
							{
								for (int k = 0; k < phase.groups[j].matches.Count; ++k)
								{
									MatchData matchData = phase.groups[j].matches[k];
									if (matchData.open)
									{
										Team home = GetTeamById(matchData.homeTeamId, TeamNotFoundReaction.GenerateTemporary);
										Team away = GetTeamById(matchData.awayTeamId, TeamNotFoundReaction.GenerateTemporary);
										
										Match match = new Match();
										match.competition = pairCompet.Value;
										match.phaseNum = i+1;
										match.matchData = phase.groups[j].matches[k];
										match.matchNum = k+1;
										match.groupNum = j+1;
										match.matchData = matchData;
										
										if (home.HumanPlayerPlaysHere())
										{
											matches.Add(match);
										}
										else if (away.HumanPlayerPlaysHere())
										{
											matches.Add(match);
										}
									}
								}
							}
						}
					}
				}
			}
			return matches;
		}


		/// <summary>
		/// Same as GetOpenHumanPlayersMatches, except instances whose competition Type is Friendly
		/// are skipped.
		/// </summary>
		public List<Match> GetOpenNonfriendlyHumanPlayersMatches()
		{
			List<Match> matches = new List<Match>();
			foreach (KeyValuePair<int, CompetitionInstanceData> pairCompet in competitionsInstances)
			{
				if (pairCompet.Value.Status == CompetitionStatus.Running 
				    && pairCompet.Value.Competition.Type != CompetitionType.Friendly)
				{
					List<CompetitionInstancePhaseData> phases = new List<CompetitionInstancePhaseData>();
					pairCompet.Value.GetPhases(ref phases);
					for (int i = 0; i < phases.Count; ++i)
					{
						CompetitionInstancePhaseData phase = phases[i];
						if (phase.status == CompetitionStatus.Running)
						{
							for (int j = 0; j < phase.groups.Count; ++j)
							{
								for (int k = 0; k < phase.groups[j].matches.Count; ++k)
								{
									MatchData matchData = phase.groups[j].matches[k];
									if (matchData.open)
									{
										Team home = GetTeamById(matchData.homeTeamId, TeamNotFoundReaction.GenerateTemporary);
										Team away = GetTeamById(matchData.awayTeamId, TeamNotFoundReaction.GenerateTemporary);
										
										Match match = new Match();
										match.competition = pairCompet.Value;
										match.phaseNum = i+1;
										match.matchData = phase.groups[j].matches[k];
										match.matchNum = k+1;
										match.groupNum = j+1;
										match.matchData = matchData;
										
										if (home.HumanPlayerPlaysHere())
										{
											matches.Add(match);
										}
										else if (away.HumanPlayerPlaysHere())
										{
											matches.Add(match);
										}
									}
								}
							}
						}
					}
				}
			}
			return matches;
		}
		
		public SponsorData GetSponsorById(int id)
		{
			if (sponsors.ContainsKey(id))
				return sponsors[id];
			return null;
		}
		
		/// <summary>
		/// Returns the first sponsor with that level in dictionary enumeration order, or null; with
		/// duplicate levels, which one is returned is not fixed.
		/// </summary>
		public SponsorData GetSponsorByLevel(int level)
		{
			foreach (KeyValuePair<int, SponsorData> pairSponsor in sponsors)
			{
				if (pairSponsor.Value.Level == level)
					return pairSponsor.Value;
			}
			return null;
		}
		
		/// <summary>
		/// Sorts a copy of the values by ascending Level; the order of sponsors with equal levels
		/// is not fixed.
		/// </summary>
		public List<SponsorData> GetSponsorsSortedByLevel()
		{
			List<SponsorData> retList = new List<SponsorData>(sponsors.Values);
			retList.Sort((SponsorData s1, SponsorData s2) => s1.Level.CompareTo(s2.Level));
			return retList;
		}
		
		/// <summary>
		/// Checks the competition against the player's current club and national team, one rule per
		/// competition type, and returns true on the first rule that matches. Friendly always
		/// matches. Leagues match by club country, and continental clubs cups match when the club
		/// country's ConfederationsScope contains the competition's confederation.
		/// </summary>
		public bool CompetitionIsInPlayerScope(CompetitionData competition, Player player)
		{
			Team playerNationalTeam = player.NationalTeam;
			bool playerIsNational = playerNationalTeam != null;
			bool playerIsInFavelas = player.Club != null && player.Club.Data.Type == TeamType.Street;
			
			CompetitionMacroType competitionMacroType = competition.MacroType;

			// A street club player matches every StreetLeague, whatever that league's country.
			if (playerIsInFavelas && competition.Type == CompetitionType.StreetLeague)
			{
				return true;
			}
			
			if (competitionMacroType == CompetitionMacroType.League || competitionMacroType == CompetitionMacroType.LeaguePlayoffOrPlayout)
			{
				if (player.Club != null && competition.CountryId == player.Club.Data.CountryId)
				{
					return true;
				}
			}
			
			if (competition.Type == CompetitionType.ContinentalNationsCup && playerIsNational)
			{
				if (player.NationalTeam.Data.Type == TeamType.National && player.NationalTeam.Country.Data.Confederation == competition.Confederation)
				{
					return true;
				}
			}
			if (competition.Type == CompetitionType.ContinentalNationsUnderCup && playerIsNational)
			{
				if (player.NationalTeam.Data.Type == TeamType.NationalUnder && player.NationalTeam.Country.Data.Confederation == competition.Confederation)
				{
					return true;
				}
			}
			if (competition.Type == CompetitionType.ContinentalClubsCup && player.Club != null)
			{
				if (player.Club.Data.Type == TeamType.Club && player.Club.Country.Data.ConfederationsScope.Contains(competition.Confederation))
				{
					return true;
				}
			}
			if (competition.Type == CompetitionType.GlobalNationsCup && playerIsNational)
			{
				if (player.NationalTeam.Data.Type == TeamType.National)
				{
					return true;
				}
			}
			if (competition.Type == CompetitionType.GlobalNationsUnderCup && playerIsNational)
			{
				if (player.NationalTeam.Data.Type == TeamType.NationalUnder)
				{
					return true;
				}
			}
			if (competition.Type == CompetitionType.GlobalClubsCup && player.Club != null && player.Club.Data.Type == TeamType.Club)
			{
				return true;
			}
			
			//For all friendly events, regardless of the player
			if (competition.Type == CompetitionType.Friendly)
			{
				return true;
			}
			// For all national cup events in player's country
			if (competition.Type == CompetitionType.NationalClubsCup && player.Club != null && player.Club.Data.Type == TeamType.Club)
			{
				if (competition.CountryId == player.Club.Data.CountryId)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// A broader version of CompetitionIsInPlayerScope built on the player's Country. National
		/// cups match by that country's confederation even without a national team, both global
		/// nations cups always match, and continental clubs cups require equal confederations
		/// instead of ConfederationsScope.
		/// </summary>
		public bool CompetitionMayBeInPlayerScope(CompetitionData competition, Player player)
		{
			// Dereferenced for both continental nations cup checks, so those checks need
			// player.Country to be non-null.
			Country playerCountry = player.Country;
			bool playerIsInFavelas = player.Club != null && player.Club.Data.Type == TeamType.Street;
			
			CompetitionMacroType competitionMacroType = competition.MacroType;
			
			if (playerIsInFavelas && competition.Type == CompetitionType.StreetLeague)
			{
				return true;
			}
			
			if (competitionMacroType == CompetitionMacroType.League || competitionMacroType == CompetitionMacroType.LeaguePlayoffOrPlayout)
			{
				if ((player.Club != null) && competition.CountryId == player.Club.Data.CountryId)
				{
					return true;
				}
			}
			
			if (competition.Type == CompetitionType.ContinentalNationsCup)
			{
				if (playerCountry.Data.Confederation == competition.Confederation)
				{
					return true;
				}
			}
			if (competition.Type == CompetitionType.ContinentalNationsUnderCup)
			{
				if (playerCountry.Data.Confederation == competition.Confederation)
				{
					return true;
				}
			}
			if (competition.Type == CompetitionType.ContinentalClubsCup)
			{
				if (player.Club != null && player.Club.Data.Type == TeamType.Club && player.Club.Country.Data.Confederation == competition.Confederation)
				{
					return true;
				}
			}
			if (competition.Type == CompetitionType.GlobalNationsCup)
			{
				return true;
			}
			if (competition.Type == CompetitionType.GlobalNationsUnderCup)
			{
				return true;
			}
			if (competition.Type == CompetitionType.GlobalClubsCup)
			{
				if (player.Club != null && player.Club.Data.Type == TeamType.Club)
				{
					return true;
				}
			}
			
			//For all friendly events, regardless of the player
			if (competition.Type == CompetitionType.Friendly)
			{
				return true;
			}
			// For all national cup events in player's country
			if (competition.Type == CompetitionType.NationalClubsCup)
			{
				if (player.Club != null && player.Club.Data.Type == TeamType.Club && competition.CountryId == player.Club.Data.CountryId)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Every competition type except Friendly is scheduled automatically.
		/// </summary>
		public bool CompetitionAutomaticallyScheduled(CompetitionData competition)
		{
			return (competition.Type != CompetitionType.Friendly);
		}
		
		
		/// <summary>
		/// Adds the data as another version under its HashCode, creating the version holder when
		/// needed, then rebuilds the references of the competition's country when that country is
		/// loaded.
		/// </summary>
		public void AddCompetition(CompetitionData competition)
		{
			if ( ! competitions.ContainsKey(competition.HashCode) )
			{
				competitions.Add(competition.HashCode, new CompetitionDataVersions());
			}	
			competitions[competition.HashCode].AddCompetitionVersion(competition);

			Country country = GetCountryById(competition.CountryId);
			if (country != null)
			{
				country.InitReferences();
			}
		}
		
		/// <summary>
		/// Registration is skipped for instances whose Year is earlier than selectedGame's current
		/// calendar year; instances for this year or later are registered with every team.
		/// </summary>
		public void RegisterTeamsForCompetitionInstance(List<Team> teams, CompetitionInstanceData competInst)
		{
			if (competInst.Year >= selectedGame.CurrentCalendarTime.year)
			{
				for (int i = 0; i < teams.Count; ++i)
				{
					teams[i].RegisterCompetitionInstance(competInst);
				}
			}
		}
		
		/// <summary>
		/// Removes the instance from both the dictionary and competitionsInstancesSaver, so the
		/// lookups and the saver's item list stay in step.
		/// </summary>
		public void RemoveCompetitionInstance(CompetitionInstanceData competitionInst)
		{
			competitionsInstances.Remove(competitionInst.HashCode);
			competitionsInstancesSaver.Remove(competitionInst);
		}
		
		/// <summary>
		/// Returns a fixed number; it does not look at the loaded competitions.
		/// </summary>
		public int GetLatestCompetitionsVersion()
		{
			return 2;
		}
	
		
		/// <summary>
		/// Returns every number from the lowest to the highest Level among the country's leagues in
		/// the current version, gaps included. Example: Levels 1 and 3 give 1, 2, 3. With no
		/// leagues the minimum stays 100 and the maximum 0, so the list is empty.
		/// </summary>
		public List<int> GetLeagueDivisionNumbersInCountry(int countryId)
		{
			List<int> divisionNumbers = new List<int>();
			int minLeagueDivisionNumber = 100;
			int maxLeagueDivisionNumber = 0;
			
			int latestVersion = GetInstance().selectedGame.CurrentYearCompetitionsVersion;
            List<CompetitionData> leagues = GetInstance().GetLeaguesInCountry(countryId, CompetitionType.League, latestVersion);
            for (int i = 0; i < leagues.Count; ++i)
            {
                CompetitionData compData = leagues[i];
                if (compData.Level < minLeagueDivisionNumber) minLeagueDivisionNumber = compData.Level;
                if (compData.Level > maxLeagueDivisionNumber) maxLeagueDivisionNumber = compData.Level;
            }
			
			for (int i = minLeagueDivisionNumber; i <= maxLeagueDivisionNumber; ++i)
				divisionNumbers.Add(i);
			
			return divisionNumbers;
		}
		
		/// <summary>
		/// Matches clubs by the league id returned for year index 1, the same index InitTeam
		/// checks, over all loaded scheduled clubs without calling DataScopeTracker first.
		/// </summary>
		public List<Team> GetClubsInLeagueInYear0(int leagueId)
		{
			List<Team> clubsInLeagueInYear0 = new List<Team>();
			foreach (KeyValuePair<int, Team> pair in teams)
			{
				if (pair.Value.Data.Schedule
					&& pair.Value.Data.MacroType == TeamMacroType.Club)					// since all have Schedule true, we just check this other field
				{
					if (pair.Value.Data.GetLeagueIdInYear(1).leagueId == leagueId)
					{
						clubsInLeagueInYear0.Add (pair.Value);
					}
				}
			}
			return clubsInLeagueInYear0;
		}
	}
}

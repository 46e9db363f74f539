/*
 * Stores player contracts in a four-level nested SortedDictionary keyed by continent, nation,
 * league and team, so every key listing comes back in ascending string order. SortedContracts
 * fills the tree with Add and hands out per-level key and value arrays; SortedContractsEnumerator
 * walks it with one index per level. Whenever an outer index moves, the enumerator fetches those
 * arrays again, so the inner arrays always belong to the current path.
 */
using System;
using System.Collections.Generic;
using FootballManagement;

namespace UIMenu {

	public class SortedContracts {
		/// <summary>
		/// Outermost key is the continent; each level narrows to nation, league and finally team,
		/// whose value is the contract.
		/// </summary>
		private SortedDictionary<string, SortedDictionary<string, SortedDictionary<string, SortedDictionary<string, PlayerContract>>>> sortedContract = new SortedDictionary<string, SortedDictionary<string, SortedDictionary<string, SortedDictionary<string, PlayerContract>>>>();
		
		/// <summary>
		/// Chains four lookups; a missing key at any level throws KeyNotFoundException.
		/// </summary>
		public PlayerContract this[string continent, string nations, string league, string team] {
			get { return sortedContract[continent][nations][league][team]; }
		}
		/// <summary>
		/// Adds the specified continent, nation, league, team, player.
		/// </summary>
		/// <param name='continent'>
		/// The continent
		/// </param>
		/// <param name='nation'>
		/// The nation
		/// </param>
		/// <param name='league'>
		/// The league
		/// </param>
		/// <param name='team'>
		/// If this is null no contract is added
		/// </param>
		/// <param name='contract'>
		/// Is the contract of a player
		/// </param>
		public void Add(string continent, string nation, string league, string team, PlayerContract contract) {
			// Creates each missing level in turn, so the continent, nation and league path exists
			// afterwards even when no contract is stored.
			if (!sortedContract.ContainsKey(continent)) {
				sortedContract.Add(continent, new SortedDictionary<string, SortedDictionary<string, SortedDictionary<string, PlayerContract>>>());
			}
			if (!sortedContract[continent].ContainsKey(nation)) {
				sortedContract[continent].Add(nation, new SortedDictionary<string, SortedDictionary<string, PlayerContract>>());
			}
			if (!sortedContract[continent][nation].ContainsKey(league)) {
				sortedContract[continent][nation].Add(league, new SortedDictionary<string, PlayerContract>());
			}
			// An existing team keeps its first contract, so a repeat Add is ignored; a null team
			// leaves the league with no entries.
			if (team != null && !sortedContract[continent][nation][league].ContainsKey(team)) {
				sortedContract[continent][nation][league].Add(team, contract);
			}
		}
		
		/// <summary>
		/// Copies the sorted keys into a new array, so the result stays unchanged if the dictionary
		/// changes later.
		/// </summary>
		public string[] GetAllContractContinents() {
			string[] list = new string[sortedContract.Keys.Count];
			sortedContract.Keys.CopyTo(list, 0);
			
			return list;
		}
		public string[] GetAllContractNations(string continent) {
			string[] list = new string[sortedContract[continent].Keys.Count];
			sortedContract[continent].Keys.CopyTo(list, 0);
			
			return list;
		}
		/// <summary>
		/// The first argument selects the top-level entry and the second the entry beneath it; the
		/// result lists the leagues under that pair.
		/// </summary>
		public string[] GetAllContractLeagues(string nation, string country) {
			
			string[] list = new string[sortedContract[nation][country].Keys.Count];
			sortedContract[nation][country].Keys.CopyTo(list, 0);
			
			return list;
		}
		
		/// <summary>
		/// Joins teams league by league, e.g. leagues A{T2,T3} and B{T1} give T2, T3, T1: sorted
		/// within a league, not overall.
		/// </summary>
		public string[] GetAllContractTeams(string nation, string country) {
			List<string> list = new List<string>();
			string[] leagues = GetAllContractLeagues(nation, country);
			
			for (int i = 0; i < leagues.Length; i++) {
				list.AddRange(GetAllContractTeams(nation, country, leagues[i]));
			}
			return list.ToArray();
		}
		public string[] GetAllContractTeams(string nation, string country, string league) {
			string[] list = new string[sortedContract[nation][country][league].Keys.Count];
			sortedContract[nation][country][league].Keys.CopyTo(list, 0);
			
			return list;
		}
		
		/// <summary>
		/// Values come out in team-key order, so index i matches index i of GetAllContractTeams for
		/// the same league.
		/// </summary>
		public PlayerContract[] GetAllContracts(string nation, string country, string league) {
			PlayerContract[] list = new PlayerContract[sortedContract[nation][country][league].Values.Count];
			sortedContract[nation][country][league].Values.CopyTo(list, 0);
			
			return list;
		}
		
		/// <summary>
		/// Counts top-level continent entries only, e.g. two continents holding fifty contracts
		/// gives 2.
		/// </summary>
		public int Count { get { return sortedContract.Count; } }
		
		public void Clear() {
			sortedContract.Clear();
		}
		
		public SortedContractsEnumerator GetEnumerator() {
			return new SortedContractsEnumerator(this);
		}
		
	}

	/// <summary>
	/// Cursor over the contract tree; each Current property indexes the array cached for the
	/// present path.
	/// </summary>
	public class SortedContractsEnumerator {
		private SortedContracts dictionary;
		
		private string[] nations;
		private string[] country;
		private string[] leagues;
		private PlayerContract[] contracts;
		
		private int currNations;
		private int currCountry;
		private int currLeagues;
		private int currContract;
		
		/// <summary>
		/// All indexes start at zero and the first continent's first nation, league and contracts
		/// are loaded, so Current values can be read before any MoveNext.
		/// </summary>
		public SortedContractsEnumerator(SortedContracts iDictionary) {
			dictionary = iDictionary;
			
			nations = dictionary.GetAllContractContinents();
			country = dictionary.GetAllContractNations(CurrentContinent);
			leagues = dictionary.GetAllContractLeagues(CurrentContinent, CurrentNation);
			contracts = dictionary.GetAllContracts(CurrentContinent, CurrentNation, CurrentLeague);
		}

		/// <summary>
		/// On success the inner indexes rewind to zero and their arrays are fetched again for the
		/// new continent; on failure the cached arrays stay as they were.
		/// </summary>
		public bool MoveNextNation() {
			currNations++;
			bool result = currNations < nations.Length;
			
			if (result) {
				currCountry = 0;
				currLeagues = 0;
				currContract = 0;
				
				country = dictionary.GetAllContractNations(CurrentContinent);
				leagues = dictionary.GetAllContractLeagues(CurrentContinent, CurrentNation);
				contracts = dictionary.GetAllContracts(CurrentContinent, CurrentNation, CurrentLeague);
			}
			
			return result;
		}
		
		/// <summary>
		/// Same pattern one level down: leagues and contracts are fetched again for the new nation.
		/// </summary>
		public bool MoveNextCountry() {
			currCountry++;
			bool result = currCountry < country.Length;
			
			if (result) {
				currLeagues = 0;
				currContract = 0;
				
				leagues = dictionary.GetAllContractLeagues(CurrentContinent, CurrentNation);
				contracts = dictionary.GetAllContracts(CurrentContinent, CurrentNation, CurrentLeague);
			}
			
			return result;
		}
		
		public bool MoveNextLeague() {
			currLeagues++;
			bool result = currLeagues < leagues.Length;
			
			if (result) {
				currContract = 0;
				
				contracts = dictionary.GetAllContracts(CurrentContinent, CurrentNation, CurrentLeague);
			}
			
			return result;
		}
		
		/// <summary>
		/// Moves only within the cached contracts; when it returns false the caller advances a
		/// league, or a higher level, to continue.
		/// </summary>
		public bool MoveNextContract() {
			currContract++;
			
			return (currContract < contracts.Length);
		}
		
		public string CurrentContinent {
			get { return nations[currNations]; }
		}
		public string CurrentNation {
			get { return country[currCountry]; }
		}
		public string CurrentLeague {
			get { return leagues[currLeagues]; }
		}
		public PlayerContract CurrentContract {
			get { return contracts[currContract]; }
		}
		
		/// <summary>
		/// These only zero one index and fetch nothing, so the inner arrays stay those of the
		/// previous path until a MoveNext at that level runs.
		/// </summary>
		public void ResetNation() { currNations = 0; }
		public void ResetCountry() { currCountry = 0; }
		public void ResetLeague() { currLeagues = 0; }
		public void ResetContract() { currContract = 0; }
	}
}

/*
 * Keeps one shared record of which players, teams and match the game is following, and loads the
 * team and player data they need into ManagementDataManager on demand. Tracking calls, main-player
 * changes, active-match changes and some contract updates lead to
 * RefreshTeamsWhosePlayersAreNeeded. That method rebuilds the followed team list and then works
 * out which players assets to load. Loaded teams assets and players assets are recorded by id in
 * two dictionaries, so each is fetched from its saver at most once until Reset clears them. Init
 * must run first, because it wires the handlers for main-player and active-match changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FootballManagement;

namespace FootballManagement {
	public class DataScopeTracker {
		
		public enum TrackPlayerResult {
			StartedTracking = 1,
			WasAlreadyTracked
		}
		/// <summary>
		/// ReplacedTracking &lt;&lt; 1 gives 2, so the three values are 1, 2 and 3, and each call
		/// returns one of them.
		/// </summary>
		public enum ReplaceTrackedPlayerResult {
			ReplacedTracking = 1,
			NewPlayerWasAlreadyTracked = ReplacedTracking << 1,
			OldPlayerWasNotTracked
		}
		public enum StopTrackingPlayerResult {
			StoppedTracking = 1,
			WasNotTracked
		}
		public enum StopObservingMatchResult {
			StopppedObserving = 1,
			WatNotObserving
		}
		
		/// <summary>
		/// League id whose players asset EvaluateNecessaryPlayersByLeagueIds treats as needed on
		/// every refresh. It starts at 0 and is changed only by
		/// SetTempLeagueIdToForceWhenNoPlayerIsObserved and LoadMainPlayer.
		/// </summary>
		private int tempLeagueIdToForceWhenNoPlayerIsObserved;
		
		/// <summary>
		/// Players are matched by Data.HashCode. TrackPlayer adds one entry per hash, but
		/// ReplaceTrackedPlayer with replceWithSameId set can append a player whose hash is already
		/// present.
		/// </summary>
		private readonly List<Player> observedPlayers = new List<Player>();
		/// <summary>
		/// Rebuilt from scratch on each refresh from every tracked player's Teams, with no merging,
		/// so a team shared by two players appears twice.
		/// </summary>
		private readonly List<Team> observedTeams = new List<Team>();
		
		/// <summary>
		/// Match whose two teams are topped up with generated players; null while no match is
		/// active.
		/// </summary>
		private Match observedMatch;
		
		/// <summary>
		/// Record of one loaded players asset. Dirty is set through SetPlayersAssetDirty and
		/// cleared by SetLeaguePlayersNotDirty. MustBeUnloaded is set when an unload is requested
		/// and cleared when the id is needed again. Both start false.
		/// </summary>
		private class LoadedLeagueAsset {
			public readonly string fullId;
			public readonly int id;
			private bool dirty;
			private bool mustBeUnloaded;
			
			public LoadedLeagueAsset(string fullId, int id) {
				this.fullId = fullId;
				this.id = id;
				dirty = false;
				mustBeUnloaded = false;
			}
			
			public bool Dirty {
				get { return dirty; }
				set { dirty = value; }
			}
			
			public bool MustBeUnloaded {
				get { return mustBeUnloaded; }
				set { mustBeUnloaded = value; }
			}
		}
		
		/// <summary>
		/// Record of one loaded teams asset. Only its presence in loadedTeamsAssets is checked,
		/// which stops a second load.
		/// </summary>
		private class LoadedTeamsAsset {
			public readonly string fullId;
			public readonly int id;
			
			public LoadedTeamsAsset(string fullId, int id) {
				this.fullId = fullId;
				this.id = id;
			}
		}
		
		/// <summary>
		/// Keyed by league id in the older loading path and by 0 in the newer one. Entries are
		/// removed only by Reset, even after an unload request.
		/// </summary>
		private readonly Dictionary<int, LoadedLeagueAsset> loadedPlayersAssets = new Dictionary<int, LoadedLeagueAsset>();
		/// <summary>
		/// Keyed by teams asset id, which is a country id or the Nationals, Street or Training id.
		/// Liechtenstein's teams asset id never becomes a key, because it is remapped before
		/// recording.
		/// </summary>
		private readonly Dictionary<int, LoadedTeamsAsset> loadedTeamsAssets = new Dictionary<int, LoadedTeamsAsset>();
		
		/// <summary>
		/// Raised with a league id when an unload of a loaded players asset is requested; the entry
		/// itself stays in loadedPlayersAssets.
		/// </summary>
		public event Action<int> OnAssetMustBeUnloded;
		
		#region Singleton
		private DataScopeTracker() {
		}
		
		/// <summary>
		/// Created when the type is first used. The private constructor does no work, so nothing is
		/// wired until Init runs.
		/// </summary>
		static readonly DataScopeTracker instance = new DataScopeTracker();
		
		public static DataScopeTracker Instance {
			get {
				return instance;
			}
		}
		#endregion
		
		/// <summary>
		/// Returns true on every call. Each call adds the event handlers again, so calling it twice
		/// makes every main-player and match update run twice.
		/// </summary>
		public bool Init() {
			Init_pv();
			return true;
		}
		
		private void Init_pv() {
			// An existing main player is tracked at once, before subscribing, so any later change
			// takes the replace path.
			if (ManagementDataManager.GetInstance().MainPlayer != null) {
				HandleOnMainPlayerChange();
			}
			ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
			
			MatchPlayer.GetInstance().OnActiveMatchUpdate += HandleOnActiveMatchUpdate;
		}
		
		private Player mainPlayer;
		/// <summary>
		/// The first call tracks the new main player. Later calls swap out the previous one with
		/// replceWithSameId set, so the swap is not refused when the new player's hash is already
		/// tracked. mainPlayer is assigned last because both branches read the old value.
		/// </summary>
		private void HandleOnMainPlayerChange() {
			if (mainPlayer == null) {
				TrackPlayer(ManagementDataManager.GetInstance().MainPlayer);
			} else {
				ReplaceTrackedPlayer(ManagementDataManager.GetInstance().MainPlayer, mainPlayer, true);
			}
			mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
		}
		
		private void HandleOnActiveMatchUpdate(int matchId) {
			Match match;
			// An id of 0 means no active match and clears the observed match.
			if (matchId == 0) {
				match = null;
			} else {
				MatchInPlayManagementData matchInPlayData = MatchPlayer.GetInstance().GetMatchInPlay(matchId);
				match = matchInPlayData.match;
			}
			ReplaceObservedMatch(match);
		}
		
		/// <summary>
		/// Every tracked player reports contract changes. Only a Main player with a club also
		/// records that club, so UnregisterPlayerEvents later detaches from that same object even
		/// if player.Club has changed since.
		/// </summary>
		private void RegisterPlayerEvents(Player player) {
			player.OnContractUpdate += HandlePlayerOnContractUpdate;
			if (player.Data.Type == PlayerType.Main && player.Club != null) {
				mainPlayerClub = player.Club;
				player.Club.OnChangeLeague += HandleOnMainPlayerClubChangeLeague;
			}
		}
		
		private void UnregisterPlayerEvents(Player player) {
			player.OnContractUpdate -= HandlePlayerOnContractUpdate;
			// Detaches from the recorded club, not from player.Club, and clears it; for other
			// player types only the contract handler is removed.
			if (player.Data.Type == PlayerType.Main && mainPlayerClub != null) {
				mainPlayerClub.OnChangeLeague -= HandleOnMainPlayerClubChangeLeague;
				mainPlayerClub = null;
			}
		}
		
		private Team mainPlayerClub;
		private void HandleOnMainPlayerClubChangeLeague(TeamData.ChangeLeagueType changeType, int oldLeagueId, int newLeagueId) {
			// A SameConfirmed change posts nothing. The metric reads the mainPlayer field, which
			// HandleOnMainPlayerChange sets.
			if (changeType != TeamData.ChangeLeagueType.SameConfirmed) {
				ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
				CompetitionData oldLeague = managementDataManager.GetCompetitionByIdLatestVersion(oldLeagueId);
				CompetitionData newLeague = managementDataManager.GetCompetitionByIdLatestVersion(newLeagueId);
				DivisionChangeReason reason;
				// A larger LeagueDivisionNumber counts as Promotion and anything else, including
				// an equal number, as Relegation. For example, old 2 and new 3 gives Promotion,
				// while 3 and 3 gives Relegation.
				if (newLeague.LeagueDivisionNumber > oldLeague.LeagueDivisionNumber) {
					reason = DivisionChangeReason.Promotion;
				} else {
					reason = DivisionChangeReason.Relegation;
				}
				
				MetricsEvents.PostNewLeagueDivision(
					newLeague.Type, newLeague.LeagueDivisionNumber,
					mainPlayer.Data.GetStatistics(GameModeCategory.Career).caps, mainPlayer.Data.Stats.Level, reason
					);
			}
		}
		
		/// <summary>
		/// Records the forced id, loads the matching teams, then refreshes so the players asset for
		/// the id is loaded as well. The Nationals players id maps to the Nationals teams asset and
		/// InNoTeam maps to the Training teams. Any other id is looked up as a league and loads
		/// that league's teams.
		/// </summary>
		public void SetTempLeagueIdToForceWhenNoPlayerIsObserved(int leagueId) {
			tempLeagueIdToForceWhenNoPlayerIsObserved = leagueId;
			if (leagueId == StaticConf.Management.PlayersAssetsIds.Nationals) {
				LoadTeamsAssetIfNecessary(StaticConf.Management.TeamsAssetsIds.Nationals);
			} else if (leagueId == StaticConf.Management.PlayersAssetsIds.InNoTeam) {
				LoadTeamsAssetIfNecessary(StaticConf.Management.TeamsAssetsIds.Training);
			} else {
				CompetitionData league = ManagementDataManager.GetInstance().GetCompetitionByIdLatestVersion(leagueId);
				LoadTeamsInLeague(league);
			}
			RefreshTeamsWhosePlayersAreNeeded();
		}
		
		public void LoadMainPlayer() {
			// Forces league id 1 and refreshes so that players asset gets loaded. Unlike
			// SetTempLeagueIdToForceWhenNoPlayerIsObserved, it loads no teams asset.
			tempLeagueIdToForceWhenNoPlayerIsObserved = 1;
			RefreshTeamsWhosePlayersAreNeeded();
		}
		
		public TrackPlayerResult TrackPlayer(Player player) {
			// A player whose Data.HashCode is already tracked is left alone, and nothing is
			// refreshed.
			if (IsTrackingPlayer(player)) {
				return TrackPlayerResult.WasAlreadyTracked;
			}
			observedPlayers.Add(player);
			RegisterPlayerEvents(player);
			RefreshTeamsWhosePlayersAreNeeded();
			return TrackPlayerResult.StartedTracking;
		}
		
		///<summary>
		///Replace to track and stop tracking, respectívely
		///</summary>
		public ReplaceTrackedPlayerResult ReplaceTrackedPlayer(Player playerToTrack, Player oldTrackedPlayer, bool replceWithSameId) {
			// With replceWithSameId false, the already-tracked check runs before the old-player
			// check. So NewPlayerWasAlreadyTracked is returned even when the old player is not
			// tracked either.
			int indexOfOldTrackedPlayer = IndexOfTrackedPlayer(oldTrackedPlayer);
			if (!replceWithSameId && IsTrackingPlayer(playerToTrack)) {
				return ReplaceTrackedPlayerResult.NewPlayerWasAlreadyTracked;
			}
			
			if (indexOfOldTrackedPlayer == -1) {
				return ReplaceTrackedPlayerResult.OldPlayerWasNotTracked;
			}
			// The new player is appended at the end, not placed at the old index.
			observedPlayers.RemoveAt(indexOfOldTrackedPlayer);
			observedPlayers.Add(playerToTrack);
			
			// Unregistering must come first. For a Main player it clears mainPlayerClub, so
			// running it after registering would wipe the club just recorded for the new player.
			UnregisterPlayerEvents(oldTrackedPlayer);
			RegisterPlayerEvents(playerToTrack);
			RefreshTeamsWhosePlayersAreNeeded();
			
			// Unlike TrackPlayer and StopTrackingPlayer, a replace also reschedules competitions
			// and matches.
			Scheduler.Instance.ScheduleCompetitionsAndMatches();
			
			return ReplaceTrackedPlayerResult.ReplacedTracking;
		}
		
		public StopTrackingPlayerResult StopTrackingPlayerOfType(PlayerType type) {
			// Removes the first tracked player of the given type, detaching its handlers before
			// taking it out of the list.
			int indexOfObservedMatch = IndexOfTrackedPlayerOfType(type);
			if (indexOfObservedMatch == -1) {
				return StopTrackingPlayerResult.WasNotTracked;
			}
			Player playerToStopTracking = observedPlayers[indexOfObservedMatch];
			UnregisterPlayerEvents(playerToStopTracking);
			observedPlayers.RemoveAt(indexOfObservedMatch);
			RefreshTeamsWhosePlayersAreNeeded();
			return StopTrackingPlayerResult.StoppedTracking;
		}
		
		public void ReplaceObservedMatch(Match newMatchToObserve) {
			// True when exactly one of the two is null, or when both exist with different Id.
			// Setting the same match again, or null twice, does nothing.
			if (observedMatch == null && newMatchToObserve != null || observedMatch != null && newMatchToObserve == null || observedMatch != null && newMatchToObserve != null && observedMatch.Id != newMatchToObserve.Id) {
				observedMatch = newMatchToObserve;
				RefreshTeamsWhosePlayersAreNeeded();
				
				if (newMatchToObserve != null) {
					FixMIssingTeamsPlayers(newMatchToObserve.HomeTeam);
					FixMIssingTeamsPlayers(newMatchToObserve.AwayTeam);
				}
			}
		}
		
		private void FixMIssingTeamsPlayers(Team team) {
			// Below PlayersGeneration.GeneratedPlayersPerTeam, a whole new set of that size is
			// generated, not just the shortfall. For example, a team with 8 players and a quota of
			// 11 gains 11 more.
			if (team.Players.Count < PlayersGeneration.GeneratedPlayersPerTeam) {
				List<PlayerData> players;
				List<PlayerContractData.PlayerContractDataInfo> contracts;
				GenerateTeamPlayers(team, out players, out contracts);
				
				ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
				for (int i = 0; i < players.Count; i++) {
					PlayerData data = players[i];
					Player player = new Player(data);
					// Each new player has its references set up before it is handed to
					// ManagementDataManager.
					player.InitReferences();
					managementDataManager.AddPlayer(player);
				}
			}
		}
		
		/// <summary>
		/// Builds PlayersGeneration.GeneratedPlayersPerTeam CPU players for the team, each with one
		/// signed contract to the team at zero match and goal money. The returned infos, the
		/// PlayerData in players and the contracts share one order, one entry per player. Nothing
		/// is added to ManagementDataManager here.
		/// </summary>
		public static List<PlayerData.PlayerDataInfo> GenerateTeamPlayers(Team team, out List<PlayerData> players, out List<PlayerContractData.PlayerContractDataInfo> contracts) {
			List<PlayerData.PlayerDataInfo> playerDatasInfo = new List<PlayerData.PlayerDataInfo>();
			
			players = new List<PlayerData>();
			contracts = new List<PlayerContractData.PlayerContractDataInfo>();
			for (int totalNumOfPlayers = PlayersGeneration.GeneratedPlayersPerTeam, playerNum = 1; playerNum <= totalNumOfPlayers; playerNum ++) {
				int idNum = playerNum;
				string name = "FIX" + team.Data.ID + "_" + playerNum;
				// Candidate ids are checked by the hash of the id string, the same key used for
				// player lookup. If "FIX7_3" is taken, idNum moves to 4, 5, … until a free one is
				// found. The shirt number and role still follow playerNum, not idNum.
				while (ManagementDataManager.GetInstance().GetPlayerById(name.GetHashCode()) != null) {
					idNum ++;
					name = "FIX" + team.Data.ID + "_" + idNum;
				}
				
				PlayerData.PlayerDataInfo playerDataInfo = new PlayerData.PlayerDataInfo();
				playerDataInfo.id = "FIX" + team.Data.ID + "_" + idNum;
				playerDataInfo.type = PlayerType.CPU;
				playerDataInfo.name = "Name_" + team.Data.Name + "_" + idNum;
				playerDataInfo.surname = "Surname_" + team.Data.Name + "_" + idNum;
				Country country = team.Country;
				playerDataInfo.countryId = country.Data.HashCode;
				playerDataInfo.itemsIds = new List<PurchasedPlayerItem>();
				playerDataInfo.sponsorsIds = new List<int>();
				// Roles follow playerNum: 1 is Goalkeeper, 2 to 5 Attacker, 6 to 9 Defender, and
				// 10 upward Central.
				if (playerNum == 1) {
					playerDataInfo.role = PlayerMacroRole.Goalkeeper;
				} else if (playerNum <= 5) {
					playerDataInfo.role = PlayerMacroRole.Attacker;
				} else if (playerNum <= 9) {
					playerDataInfo.role = PlayerMacroRole.Defender;
				} else {
					playerDataInfo.role = PlayerMacroRole.Central;
				}
				playerDataInfo.shirtNum = playerNum;
				playerDataInfo.stats = new PlayerStats();
				playerDataInfo.teamsContracts = new List<PlayerContractData.PlayerContractDataInfo>();
				
				PlayerContractData.PlayerContractDataInfo playerContract = new PlayerContractData.PlayerContractDataInfo();
				// playerId is the hash of the id string, the same key the id search above checks.
				// The contract's own id wraps the player id, so FIX7_3 gives "C_FIX7_3_1".
				playerContract.playerId = playerDataInfo.id.GetHashCode();
				playerContract.contractorId = team.Data.CompleteId;
				playerContract.matchMoney = 0;
				playerContract.goalMoney = 0;
				playerContract.id = "C_" + playerDataInfo.id + "_" + 1;
				playerContract.phase = ContractPhase.Signed;
				playerDataInfo.teamsContracts.Add(playerContract);
				contracts.Add(playerContract);
				
				playerDatasInfo.Add(playerDataInfo);
				
				PlayerData playerData = new PlayerData(playerDataInfo);
				players.Add(playerData);
			}
			return playerDatasInfo;
		}
		
		/// <summary>
		/// Rebuilds observedTeams from the tracked players in list order, then decides which
		/// players assets to load. That decision reads only the forced league id, not the team
		/// list.
		/// </summary>
		private void RefreshTeamsWhosePlayersAreNeeded() {
			observedTeams.Clear();
			for (int i = 0; i < observedPlayers.Count; i ++) {
				Player player = observedPlayers[i];
				List<Team> teams = player.Teams;
				for (int j = 0; j < teams.Count; j ++) {
					observedTeams.Add(teams[j]);
				}
			}
			EvaluateNecessaryPlayersByLeagueIds();
		}
		
		public StopTrackingPlayerResult StopTrackingPlayer(Player player) {
			// Finds the player by Data.HashCode but detaches the handlers from the passed object,
			// which may not be the stored one with the same hash.
			int indexOfObservedMatch = IndexOfTrackedPlayer(player);
			if (indexOfObservedMatch == -1) {
				return StopTrackingPlayerResult.WasNotTracked;
			}
			UnregisterPlayerEvents(player);
			observedPlayers.RemoveAt(indexOfObservedMatch);
			RefreshTeamsWhosePlayersAreNeeded();
			return StopTrackingPlayerResult.StoppedTracking;
		}
		
		public bool IsTrackingPlayer(Player player) {
			for (int i = 0; i < observedPlayers.Count; i++) {
				// Compares Data.HashCode, not references, so a different Player object built from
				// the same data counts as tracked.
				if (observedPlayers[i].Data.HashCode == player.Data.HashCode) {
					return true;
				}
			}
			return false;
		}
		
		private int IndexOfTrackedPlayer(Player player) {
			for (int i = 0; i < observedPlayers.Count; i++) {
				if (observedPlayers[i].Data.HashCode == player.Data.HashCode) {
					return i;
				}
			}
			return -1;
		}
		
		private int IndexOfTrackedPlayerOfType(PlayerType type) {
			for (int i = 0; i < observedPlayers.Count; i++) {
				// Returns the first match, or -1 when no tracked player has that type.
				if (observedPlayers[i].Data.Type == type) {
					return i;
				}
			}
			return -1;
		}
		
		private void HandlePlayerOnContractUpdate(PlayerData.ContractChangeType type, PlayerContract contract) {
			// Signed, NewAutoSigned (a contract added already signed, as the first one) and
			// CancelledByContractor make sure the contractor's teams are loaded and the team list
			// is rebuilt. The contractor is cast to Team, so it must be a Team.
			if (type == PlayerData.ContractChangeType.Signed || type == PlayerData.ContractChangeType.NewAutoSigned || type == PlayerData.ContractChangeType.CancelledByContractor) {
				Team team = contract.Contractor;
				LoadTeamsForTeam(team);
				
				RefreshTeamsWhosePlayersAreNeeded();
			}
			if (type == PlayerData.ContractChangeType.NewAutoSigned || type == PlayerData.ContractChangeType.Signed) {
				Team team = contract.Contractor;
				if (contract.Player.Data.Type == PlayerType.Main) {
					Team club = contract.Contractor;
					if (club.Data.MacroType == TeamMacroType.Club) {
						// The league handler moves only when the club's hash differs from the
						// recorded one, so re-signing with the same club keeps a single
						// subscription.
						if (mainPlayerClub == null || (mainPlayerClub != null && team.Data.HashCode != mainPlayerClub.Data.HashCode)) {
							if (mainPlayerClub != null) {
								mainPlayerClub.OnChangeLeague -= HandleOnMainPlayerClubChangeLeague;
							}
							mainPlayerClub = team;
							mainPlayerClub.OnChangeLeague += HandleOnMainPlayerClubChangeLeague;
						}
						
						CompetitionData league = club.CurrentLeague;
						// A ChangedClub metric is posted on every Signed or NewAutoSigned update of the
						// main player with a club. This happens even when the club did not change.
						MetricsEvents.PostNewLeagueDivision(
							league.Type, league.LeagueDivisionNumber,
							mainPlayer.Data.GetStatistics(GameModeCategory.Career).caps, mainPlayer.Data.Stats.Level, DivisionChangeReason.ChangedClub
							);
					}
				}
			}
			
			// Signed and CancelledByContractor reschedule competitions and matches for any player.
			// For Main or RemoteHuman players, human players' matches are prepared first.
			if (type == PlayerData.ContractChangeType.Signed || type == PlayerData.ContractChangeType.CancelledByContractor) {
				if (contract.Player.Data.Type == PlayerType.Main || contract.Player.Data.Type == PlayerType.RemoteHuman) {
					MatchPlayer.GetInstance().PrepareForPlayHumanPlayersMatches();
				}
				Scheduler.Instance.ScheduleCompetitionsAndMatches();
			}
			
			if (type == PlayerData.ContractChangeType.NewAutoSigned || type == PlayerData.ContractChangeType.Signed || type == PlayerData.ContractChangeType.CancelledByContractor) {
				// The save runs only for NewAutoSigned and Signed. CancelledByContractor reaches this block
				// but does not save.
				if (type == PlayerData.ContractChangeType.NewAutoSigned || type == PlayerData.ContractChangeType.Signed) {
					SaveManager.SaveAllImmediate();
				}
			}
		}
		
		private int IndexOfObservedTeam(Team team) {
			// Linear search by Data.HashCode; -1 when the team is absent.
			for (int i = 0; i < observedTeams.Count; i++) {
				if (observedTeams[i].Data.HashCode == team.Data.HashCode) {
					return i;
				}
			}
			return -1;
		}
		
		private void EvaluateNecessaryPlayersByLeagueIds() {
			// The needed list holds only the forced league id. Needed ids that are already loaded
			// get MustBeUnloaded cleared, and needed ids not yet loaded are loaded. Loaded ids
			// that are not needed are left as they are, and nothing here requests an unload. For
			// example, a forced 5 with keys {0} loads [5], and with keys {5} only clears the flag
			// on 5.
			List<int> necessaryAssetIds = new List<int>();
			
			necessaryAssetIds.Add(tempLeagueIdToForceWhenNoPlayerIsObserved);
			
			List<int> currentlyLoadedAssetIds = new List<int>(loadedPlayersAssets.Keys);
			
			List<int> assetIdsToLoad = ListExtensions.Subtract(necessaryAssetIds, currentlyLoadedAssetIds);
			List<int> assetIdsToMarkAsNeeded = ListExtensions.Intersect(currentlyLoadedAssetIds, necessaryAssetIds);
			
			for (int i = 0; i < assetIdsToMarkAsNeeded.Count; i ++) {
				int assetId = assetIdsToMarkAsNeeded[i];
				loadedPlayersAssets[assetId].MustBeUnloaded = false;
			}
			
			LoadLeaguesTeamsPlayers(assetIdsToLoad);
		}
		
		private void LoadLeaguesTeamsPlayers(List<int> leagueIdsToLoad) {
			for (int i = 0; i < leagueIdsToLoad.Count; i ++) {
				LoadLeagueTeamsPlayers(leagueIdsToLoad[i]);
			}
		}
		
		private void UnloadLeaguesTeamsPlayers(List<int> leagueIdsToUnload) {
			for (int i = 0; i < leagueIdsToUnload.Count; i ++) {
				UnloadLeagueTeamsPlayers(leagueIdsToUnload[i]);
			}
		}
		
		private void LoadLeagueTeamsPlayers(int leagueId) {
			ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
			// With UseOldPlayersLoading, the Nationals, InNoTeam and SpecialTeams ids have fixed
			// full ids, and any other id is looked up as a competition. Otherwise the requested id
			// is ignored and the single asset under key 0 is loaded. A request for 5 then leaves 5
			// absent from the keys, so each later request for 5 returns here and finds 0 already
			// loaded.
			if (managementDataManager.UseOldPlayersLoading) {
				string leagueFullId;
				if (leagueId == StaticConf.Management.PlayersAssetsIds.Nationals) {
					leagueFullId = StaticConf.Management.PlayersAssetsIds.NationalsFullId;
				} else if (leagueId == StaticConf.Management.PlayersAssetsIds.InNoTeam) {
					leagueFullId = StaticConf.Management.PlayersAssetsIds.InNoTeamFullId;
				} else if (leagueId == StaticConf.Management.PlayersAssetsIds.SpecialTeams) {
					leagueFullId = StaticConf.Management.PlayersAssetsIds.SpecialTeamsFullId;
				} else {
					leagueFullId = ManagementDataManager.GetInstance().GetCompetitionByIdLatestVersion(leagueId).ID;
				}
				DoLoadLeagueTeamsPlayers(leagueFullId, leagueId);
			} else {
				DoLoadLeagueTeamsPlayers();
			}
		}
		
		private void DoLoadLeagueTeamsPlayers(string leagueFullId, int leagueId) {
			// The id is recorded before loading, so a repeat call does nothing. If loading throws,
			// the id stays recorded.
			if (!loadedPlayersAssets.ContainsKey(leagueId)) {
				loadedPlayersAssets.Add(leagueId, new LoadedLeagueAsset(leagueFullId, leagueId));
				LoadTeamsPlayersAsset(leagueFullId);
			}
		}
		
		private void DoLoadLeagueTeamsPlayers() {
			int assetId = 0;
			// Loads the asset under key 0 once, then turns UseOldPlayersLoading off.
			if (!loadedPlayersAssets.ContainsKey(assetId)) {
				loadedPlayersAssets.Add(assetId, new LoadedLeagueAsset("NO-FULLID", assetId));
				LoadTeamsPlayersAsset(assetId);
				ManagementDataManager.GetInstance().UseOldPlayersLoading = false;
			}
		}
		
		private void UnloadLeagueTeamsPlayers(int leagueId) {
			// Unknown ids are ignored. The entry stays, so a later load of the same id is skipped,
			// and a refresh that needs it clears the flag again. The event fires only if a handler
			// is attached.
			if (loadedPlayersAssets.ContainsKey(leagueId)) {
				LoadedLeagueAsset asset = loadedPlayersAssets[leagueId];
				asset.MustBeUnloaded = true;
				if (OnAssetMustBeUnloded != null) {
					OnAssetMustBeUnloded(leagueId);
				}
			}
		}
		
		/// <summary>
		/// Each PlayerData in the asset is wrapped in a Player, has its references set up and is
		/// registered with ManagementDataManager.
		/// </summary>
		private void LoadTeamsPlayersAsset(string assetId) {
			ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
			List<PlayerData> players = managementDataManager.playersSaver.Load(assetId);
			for (int i = 0; i < players.Count; i ++) {
				PlayerData data = players[i];
				Player player = new Player(data);
				player.InitReferences();
				managementDataManager.AddPlayer(player);
			}
		}
		
		private void LoadTeamsPlayersAsset(int assetId) {
			ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
			string fullAssetId;
			// Key 0 is passed on as string.Empty; any other id becomes its decimal text, so 12
			// becomes "12".
			if (assetId == 0) {
				fullAssetId = string.Empty;
			} else {
				fullAssetId = assetId.ToString();
			}
			List<PlayerData> players = managementDataManager.playersSaver.Load(fullAssetId);
			for (int i = 0; i < players.Count; i ++) {
				PlayerData data = players[i];
				Player player = new Player(data);
				player.InitReferences();
				managementDataManager.AddPlayer(player);
			}
		}
		
		private void UnloadTeamsPlayersAsset(string assetId) {
		}
		
		/// <summary>
		/// Clears tracked players, the followed match and teams, and both asset records, so later
		/// requests load assets again. Event subscriptions from Init, mainPlayerClub and the forced
		/// league id are kept. With mainPlayer null, the next main-player change takes the track
		/// path.
		/// </summary>
		public void Reset() {
			loadedPlayersAssets.Clear();
			loadedTeamsAssets.Clear();
			observedPlayers.Clear();
			observedMatch = null;
			observedTeams.Clear();
			mainPlayer = null;
		}
		
		public bool LeaguePlayersAreDirty(int leagueId) {
			// Unknown league ids read as not dirty.
			if (loadedPlayersAssets.ContainsKey(leagueId)) {
				return loadedPlayersAssets[leagueId].Dirty;
			}
			return false;
		}
		
		public void SetLeaguePlayersNotDirty(int leagueId) {
			if (loadedPlayersAssets.ContainsKey(leagueId)) {
				loadedPlayersAssets[leagueId].Dirty = false;
			}
		}
		
		public void SetPlayersAssetDirtyForTeam(Team team) {
			// National teams flag the Nationals players asset and clubs flag their current league;
			// other macro types flag nothing.
			if (team.Data.MacroType == TeamMacroType.National) {
				int leagueId = StaticConf.Management.PlayersAssetsIds.Nationals;
				SetPlayersAssetDirty(leagueId);
			} else if (team.Data.MacroType == TeamMacroType.Club) {
				int leagueId = team.CurrentLeagueId;
				SetPlayersAssetDirty(leagueId);
			}
		}
		
		public void SetPlayersAssetDirty(int leagueId) {
			// Loads first so there is an entry to flag. Under the newer loading path that entry
			// sits under 0, so only a leagueId of 0 is actually flagged.
			LoadLeagueTeamsPlayers(leagueId);
			if (loadedPlayersAssets.ContainsKey(leagueId)) {
				loadedPlayersAssets[leagueId].Dirty = true;
			}
		}
		
		public void LoadTeamsForTeam(Team team) {
			// National comes first, then the Street type, then the Club macro type, so a
			// non-national street team uses the Street asset. Any other team loads nothing.
			if (team.Data.MacroType == TeamMacroType.National) {
				LoadNationalTeamsInConfederation(team.Country.Data.Confederation);
			} else if (team.Data.Type == TeamType.Street) {
				LoadStreetTeams();
			} else if (team.Data.MacroType == TeamMacroType.Club) {
				LoadTeamsInCountryId(team.Data.CountryId);
			}
		}
		
		public void LoadNationalTeamsInConfederation(FootballConfederation confederation) {
			// The confederation is not read; all national teams are loaded.
			LoadAllNationals();
		}
		
		public void LoadAllNationals() {
			LoadTeamsAssetIfNecessary(StaticConf.Management.TeamsAssetsIds.Nationals);
		}
		
		public void LoadStreetTeams() {
			LoadTeamsAssetIfNecessary(StaticConf.Management.TeamsAssetsIds.Street);
		}
		
		public void LoadTrainingTeams() {
			LoadTeamsAssetIfNecessary(StaticConf.Management.TeamsAssetsIds.Training);
		}
		
		public void LoadTeamsInCompetition(CompetitionData competition) {
			// League, FeederLeague, LeaguePlayoff and LeaguePlayout go through LoadTeamsInLeague.
			// NationsCup competitions load every national team in both branches. NationalClubsCup
			// loads its country's teams, and any other type loads nothing.
			if (competition.Type == CompetitionType.League || competition.Type == CompetitionType.FeederLeague || competition.Type == CompetitionType.LeaguePlayoff || competition.Type == CompetitionType.LeaguePlayout) {
				LoadTeamsInLeague(competition);
			} else if (competition.Type == CompetitionType.StreetLeague) {
				LoadStreetTeams();
			} else if (competition.MacroType == CompetitionMacroType.NationsCup) {
				if (competition.ConfederationId != 0) {
					LoadNationalTeamsInConfederation(competition.Confederation);
				} else {
					LoadAllNationals();
				}
			} else if (competition.Type == CompetitionType.NationalClubsCup) {
				LoadTeamsInCountryId(competition.CountryId);
			}
		}
		
		public void LoadTeamsInLeague(CompetitionData league) {
			// Street leagues use the Street asset; every other league uses the teams asset of its
			// country.
			if (league.Type == CompetitionType.StreetLeague) {
				LoadTeamsAssetIfNecessary(StaticConf.Management.TeamsAssetsIds.Street);
			} else {
				LoadTeamsInCountryId(league.CountryId);
			}
		}
		
		private void LoadTeamsInCountryId(int countryId) {
			LoadTeamsAssetIfNecessary(countryId);
		}
		
		public void LoadTeamsInAssetId(int assetId) {
			LoadTeamsAssetIfNecessary(assetId);
		}
		
		/// <summary>
		/// Maps a teams asset id to the full id passed to teamsSaver. The Nationals, Street and
		/// Training ids have fixed full ids; any other id is taken as a country id and resolved to
		/// that country's Data.ID.
		/// </summary>
		public static string GetTeamsAssetFullMacroIdByMacroId(int teamsAssetId) {
			string teamsFullAssetId;
			if (teamsAssetId == StaticConf.Management.TeamsAssetsIds.Nationals) {
				teamsFullAssetId = StaticConf.Management.TeamsAssetsIds.NationalsFullId;
			} else if (teamsAssetId == StaticConf.Management.TeamsAssetsIds.Street) {
				teamsFullAssetId = StaticConf.Management.TeamsAssetsIds.StreetFullId;
			} else if (teamsAssetId == StaticConf.Management.TeamsAssetsIds.Training) {
				teamsFullAssetId = StaticConf.Management.TeamsAssetsIds.TrainingFullId;
			} else {
				teamsFullAssetId = ManagementDataManager.GetInstance().GetCountryById(teamsAssetId).Data.ID;
			}
			return teamsFullAssetId;
		}
		
		/// <summary>
		/// Runs only right after a teams asset is newly recorded, with the id already remapped by
		/// LoadTeamsAssetIfNecessary(int). A match requests the Liechtenstein country id, which
		/// passes through that same remapping.
		/// </summary>
		private void PropagateLoadTeams(int macroAssetId) {
			if (macroAssetId == StaticConf.Management.TeamsAssetsIds.Liechtenstein) {
				LoadTeamsInCountryId(StaticConf.Management.CountryId.Liechtenstein);
			}
		}
		
		private void LoadTeamsAssetIfNecessary(int assetId) {
			// Liechtenstein's teams asset id is swapped for Switzerland's, so a request for either
			// loads and records the Switzerland asset.
			if (assetId == StaticConf.Management.TeamsAssetsIds.Liechtenstein) {
				assetId = StaticConf.Management.TeamsAssetsIds.Switzerland;
			}
			string assetFullId = GetTeamsAssetFullMacroIdByMacroId(assetId);
			LoadTeamsAssetIfNecessary(assetFullId, assetId);
		}
		
		private void LoadTeamsAssetIfNecessary(string assetFullId, int assetId) {
			// The id is recorded before loading, so nested requests for it, such as one started by
			// PropagateLoadTeams, are skipped. If the load throws, the id stays recorded and is
			// not retried.
			if (!loadedTeamsAssets.ContainsKey(assetId)) {
				loadedTeamsAssets.Add(assetId, new LoadedTeamsAsset(assetFullId, assetId));
				LoadTeamsAsset(assetFullId);
				PropagateLoadTeams(assetId);
			}
		}
		
		private void LoadTeamsAsset(string assetId) {
			ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
			List<TeamData> teams = managementDataManager.teamsSaver.Load(assetId);
			for (int i = 0; i < teams.Count; i ++) {
				TeamData data = teams[i];
				// Teams already known to ManagementDataManager by HashCode keep their object and
				// are attached to the newly loaded data. Unknown ones are created, set up and
				// added.
				Team team = managementDataManager.GetTeamByIdOnlyIfAlreadyLoaded(data.HashCode);
				if (team == null) {
					team = new Team(data);
					team.InitReferences();
					managementDataManager.AddTeam(team);
				} else {
					team.AttachTeamToTrueData(data);
				}
			}
		}
	}
}

/*
 * Keeps a singleton registry, keyed by match id, of the matches human players have to play, and
 * carries them from preparation to completion. PrepareForPlayHumanPlayersMatches rebuilds the
 * registry with previewed formations, PrepareMatchForPlay fixes final formations and makes one
 * match active, and CompleteMatch writes the result into the competition data and applies player
 * and competition consequences. PlayMatch sends a match either to the registry for interactive
 * play or to an automatic simulator that completes it at once. Human players of registered matches
 * are subscribed to stat events that refresh the previews, and listeners follow every change
 * through three events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using FootballManagement;
using MatchSimulator;
using MatchDataConverter;
using GameLogic;

namespace FootballManagement
{
	public class MatchPlayer
	{

		/// <summary>Singleton instance.</summary>
		private static MatchPlayer instance;
		/// <summary>Id for no current active match in play.</summary>
		public const int NoActiveMatchInPlayId = 0;
		/// <summary>
		/// Sent through OnUpdate: Created after a full rebuild, FormationsUpdated after formations
		/// change, RemovedMatches after a removal and AddedMatches after a match is registered for
		/// interactive play.
		/// </summary>
		public enum MatchesInPlayUpdateType {
			Created,
			FormationsUpdated,
			RemovedMatches,
			AddedMatches
		}
		/// <summary>
		/// AddedMatch starts at 1, so a default zero value of this enum matches none of its
		/// members.
		/// </summary>
		public enum PreparedMatchUpdateType {
			AddedMatch= 1,
			RemovedMatch,
			ChangedTemporaryFormations,
			SetFinalFormations
		}
		/// <summary>OnUpdate event.</summary>
		public event Action<MatchesInPlayUpdateType> OnUpdate;
		/// <summary>OnPreparedMatchUpdate event.</summary>
		public event Action<PreparedMatchUpdateType, int > OnPreparedMatchUpdate;
		/// <summary>Delegate for OnActiveMatchUpdateId Event</summary>
		public event Action<int> OnActiveMatchUpdate;
		
		/// <summary>The matches in play.</summary>
		private Dictionary<int, MatchInPlayManagementData> matchesInPlay;

		/// <summary>The active match in play identifier.</summary>
		private int activeMatchInPlayId;
		public int ActiveMatchInPlayId {
			get {
				return this.activeMatchInPlayId;
			}
		}
		/// <summary>
		/// Null both when no match is active and when the active id has no entry in matchesInPlay,
		/// because GetMatchInPlay returns null for unknown ids.
		/// </summary>
		public MatchInPlayManagementData ActiveMatchInPlay {
			get {
				if (this.activeMatchInPlayId == NoActiveMatchInPlayId) return null;
				else return GetMatchInPlay(this.activeMatchInPlayId);
			}
		}
		/// <summary>
		/// Last real active id seen by UpdatePreviousMatch; it survives the active id being reset
		/// to NoActiveMatchInPlayId.
		/// </summary>
		private int previousActiveMatchInPlayId;
		public int PreviousActiveMatchInPlayId {
			get {
				return this.previousActiveMatchInPlayId;
			}
		}
		
		/// <summary>
		/// Match of that id, captured by UpdatePreviousMatch while its entry was still registered,
		/// so it stays readable after CleanPlayedMatches removes the entry.
		/// </summary>
		private Match previousActiveMatchInPlay;
		public Match PreviousActiveMatchInPlay {
			get {
				return this.previousActiveMatchInPlay;
			}
		}
		/// <summary>
		/// Created by the first quick simulation and fed new data through SetSimulationData on
		/// later ones.
		/// </summary>
		private AutoSimulator matchAutoSimulator;
		/// <summary>The human players in matches. </summary>
		private Dictionary<int, Player> humanPlayersInMatches;

		/// <summary>
		/// Pending matches made by the generate-and-schedule methods; PrepareMatchForPlay drops the
		/// matching reference when that match is started.
		/// </summary>
		private Match friendlyMatch;
		private Match onlineFriendlyMatch;

		/// <summary>Callback to handle player's OnInjuryLevelUpdate event</summary>
		private void HandleOnInjuryLevelUpdate() {
			HumanPlayerConvocationParameterChanged();
		}
		/// <summary>
		/// Only a relation change affects convocation; other contract change types are ignored.
		/// </summary>
		private void HandleOnContractUpdate(PlayerData.ContractChangeType changeType, PlayerContract contract) {
			if (changeType == PlayerData.ContractChangeType.RelationChanged) HumanPlayerConvocationParameterChanged();
		}
		private void HandleOnEnergyUpdate() {
			HumanPlayerConvocationParameterChanged();
		}

		private void HandlePlayerOnIceSprayEffectUpdate() {
			HumanPlayerConvocationParameterChanged();
		}

		/// <summary>Convocation parameter player changed</summary>
		private void HumanPlayerConvocationParameterChanged() {
			// Re-previews both teams' formations for every open match that hasn't started play, so
			// a changed energy, injury, contract relation or ice spray effect shows in the
			// provisional line-ups. Matches already in play keep their formations.
			List<int> matchesToRetunAsChanged = new List<int>();
			foreach(KeyValuePair<int, MatchInPlayManagementData> matchInPlayEntry in this.matchesInPlay){
				if (matchInPlayEntry.Value.match.matchData.open) {
					if (!matchInPlayEntry.Value.IsInPlay) {
						Team homeTeam = matchInPlayEntry.Value.match.HomeTeam;
						Team awayTeam = matchInPlayEntry.Value.match.AwayTeam;
						List<PlayerInMatch> homeTeamPlayers = FormationGenerator.PreviewTeamFormation(matchInPlayEntry.Value.match, homeTeam);
						List<PlayerInMatch> awayTeamPlayers = FormationGenerator.PreviewTeamFormation(matchInPlayEntry.Value.match, awayTeam);
						this.matchesInPlay[matchInPlayEntry.Key].HomeTeamData.RedefinePlayers(homeTeamPlayers);
						this.matchesInPlay[matchInPlayEntry.Key].AwayTeamData.RedefinePlayers(awayTeamPlayers);
						matchesToRetunAsChanged.Add(matchInPlayEntry.Key);
					}
				}
			}
			// Events go out only after the loop, so a handler that alters matchesInPlay can't
			// break the running enumeration. OnUpdate fires even when no match was changed.
			for(int i=0;i < matchesToRetunAsChanged.Count;i++) {
				int matchInPlayId = matchesToRetunAsChanged[i];
				if (OnPreparedMatchUpdate!=null) OnPreparedMatchUpdate(PreparedMatchUpdateType.ChangedTemporaryFormations, matchInPlayId);
			}
			if (OnUpdate!=null) OnUpdate(MatchesInPlayUpdateType.FormationsUpdated);
		}
		#region Methods

		/// <summary>
		/// Instances come only from GetInstance.
		/// </summary>
		private MatchPlayer () {
			this.matchesInPlay = new Dictionary<int, MatchInPlayManagementData>();
		}
		/// <summary>Gets the instance.</summary>
		/// <returns>The instance.</returns>
		public static MatchPlayer GetInstance () {
			// Created on first call: the constructor makes matchesInPlay and Init makes
			// humanPlayersInMatches, so both exist before any other member runs.
			if (MatchPlayer.instance == null) {
				MatchPlayer.instance = new MatchPlayer();
				MatchPlayer.instance.Init();
			}
			return MatchPlayer.instance;
		}
		private void Init() {
			this.humanPlayersInMatches = new Dictionary<int, Player>();
		}
		
		/// <summary>Reset all data controlled by MatchPlayer.</summary>
		public void Reset () {
			// Subscriptions are dropped before the player map is cleared, since afterwards there
			// would be no record of whom to unsubscribe. The false flag this leaves makes the next
			// CompleteMatch resubscribe whichever players are tracked then. The simulator and the
			// completed-match counter are kept, and OnUpdate isn't raised.
			UnregisterAllPlayersEvents();
			this.humanPlayersInMatches.Clear();
			this.matchesInPlay.Clear();
			int prevActiveMatchInPlayId = this.activeMatchInPlayId;
			this.activeMatchInPlayId = NoActiveMatchInPlayId;
			this.previousActiveMatchInPlayId = NoActiveMatchInPlayId;
			this.previousActiveMatchInPlay =  null;
			this.friendlyMatch = null;
			this.onlineFriendlyMatch = null;
			this.challengeMatch = null;
			
			// Listeners hear of it only when the active id really changed, so nothing fires if no
			// match was active before.
			if (this.activeMatchInPlayId!=prevActiveMatchInPlayId) if (OnActiveMatchUpdate!=null) OnActiveMatchUpdate(this.activeMatchInPlayId);
		}

		/// <summary>Retrieves a match by it's id</summary>
		/// <param name="matchId">Match identifier.</param>
		public MatchInPlayManagementData GetMatchInPlay(int matchId) {
			// Unknown ids give null instead of throwing; callers across this class use that as the
			// test for whether a match is registered.
			if (this.matchesInPlay.ContainsKey(matchId)) {
				return this.matchesInPlay[matchId];
			}
			else {
				return null;
			}
		}

		private Dictionary<int, Player>  GetHumanPlayersInMatchesInPLay() {
			// Builds a fresh map of every human player on either side of any registered match,
			// keyed by Data.HashCode, so a player in several matches appears once. Callers diff it
			// against humanPlayersInMatches.
			Dictionary<int, Player> humanPlayersInMatches = new Dictionary<int, Player>();
			foreach (KeyValuePair<int, MatchInPlayManagementData> matchInPlayEntry in this.matchesInPlay) {
				List<Player> homeTeamHumanPlayers = matchInPlayEntry.Value.match.HomeTeam.HumanPlayers;
				homeTeamHumanPlayers.AddRange(matchInPlayEntry.Value.match.AwayTeam.HumanPlayers);
				for(int i=0;i<homeTeamHumanPlayers.Count;i++) {					
					Player humanPlayerInMatch = homeTeamHumanPlayers[i];
					if (!humanPlayersInMatches.ContainsKey(humanPlayerInMatch.Data.HashCode)) {
						humanPlayersInMatches.Add(humanPlayerInMatch.Data.HashCode, humanPlayerInMatch);
					}
				}
			}
			return humanPlayersInMatches;
		}

		/// <summary>Registers all playes event and listen them</summary>
		private void RegisterPlayerEvents(Player player) {
			// All four handlers end in HumanPlayerConvocationParameterChanged, which re-previews
			// formations.
			player.OnEnergyUpdate += this.HandleOnEnergyUpdate;
			player.OnInjuryLevelUpdate += this.HandleOnInjuryLevelUpdate;
			player.OnContractUpdate += this.HandleOnContractUpdate;
			player.OnIceSprayEffectUpdate +=  this.HandlePlayerOnIceSprayEffectUpdate;
		}
		/// <summary>Unregisters all player events</summary>
		private void UnregisterPlayerEvents(Player player) {
			// Removing a handler that isn't subscribed is a no-op in C#, so calling this for a
			// player that is already unsubscribed has no effect.
			player.OnEnergyUpdate -= this.HandleOnEnergyUpdate;
			player.OnInjuryLevelUpdate -= this.HandleOnInjuryLevelUpdate;
			player.OnContractUpdate -= this.HandleOnContractUpdate;
			player.OnIceSprayEffectUpdate -=  this.HandlePlayerOnIceSprayEffectUpdate;
		}
		/// <summary>Registers the events for all human players in some match.</summary>
		private void RegisterAllPlayersEvents() {
			// The flag records the subscription state for CompleteMatch, which resubscribes
			// everyone when it is false.
			this.playersEventsRegistered = true;
			foreach (KeyValuePair<int, Player> player in this.humanPlayersInMatches) {
				RegisterPlayerEvents(player.Value);
			}
		}

		/// <summary>Unregisters all playes events for</summary>
		private void UnregisterAllPlayersEvents() {
			// Called while a match is prepared for play, so stat changes during it don't trigger
			// formation previews; only players held in humanPlayersInMatches are affected.
			this.playersEventsRegistered = false;
			foreach (KeyValuePair<int, Player> player in this.humanPlayersInMatches) {
				UnregisterPlayerEvents(player.Value);
			}
		}

		public void RemoveMatchInPlay(Match match) {
			RemoveMatchInPlay(match.Id);
		}
		
		public void RemoveMatchInPlay(int matchId){
			// Snapshot of the tracked players before removal; afterwards any player no longer in a
			// remaining match is unsubscribed and forgotten, while players still in another match
			// stay subscribed. An unregistered id is accepted, since Dictionary.Remove just
			// returns false, and both events still fire.
			Dictionary<int, Player> prevHumanPlayersInMatches = new Dictionary<int, Player>(this.humanPlayersInMatches);
			this.matchesInPlay.Remove(matchId);
			Dictionary<int, Player> actualHumanPlayersInMatches = GetHumanPlayersInMatchesInPLay();
			foreach (KeyValuePair<int, Player> playerEntry in prevHumanPlayersInMatches) {
				if (!actualHumanPlayersInMatches.ContainsKey(playerEntry.Key)){
					UnregisterPlayerEvents(playerEntry.Value);
					this.humanPlayersInMatches.Remove(playerEntry.Key);
				}
			}
			if (OnPreparedMatchUpdate!=null) OnPreparedMatchUpdate(PreparedMatchUpdateType.RemovedMatch, matchId);
			if (OnUpdate!=null) OnUpdate(MatchesInPlayUpdateType.RemovedMatches);
		}
		public int NumMatchesInPlay {
			get {
				return this.matchesInPlay.Count;
			}
		}
		/// <summary>
		/// Open registered matches that include the player, ordered by CompareMatchesForPriority so
		/// the most urgent comes first; closed matches are skipped even while still registered.
		/// </summary>
		public List<MatchInPlayManagementData> GetPlayerNextMatches (Player player) {
			List<MatchInPlayManagementData> playerMatchesInPlays = new List<MatchInPlayManagementData>();
			foreach (KeyValuePair<int, MatchInPlayManagementData> match in this.matchesInPlay) {
				if (match.Value.match.matchData.open && match.Value.match.PlayerInMatch(player)) {
					playerMatchesInPlays.Add(match.Value);
				}
			}
			playerMatchesInPlays.Sort((MatchInPlayManagementData m1, MatchInPlayManagementData m2) => {
				return CompareMatchesForPriority(m1, m2);
			});
			return playerMatchesInPlays;
		}

		public MatchInPlayManagementData GetPlayerNextMatch (Player player) {
			List<MatchInPlayManagementData> playersMatches = GetPlayerNextMatches(player);
			// An empty list gives null.
			if (playersMatches.Count > 0) return playersMatches[0];
			else return null;
		}
		
		/// <summary>
		/// Orders by calendar time first, earliest first, folding time as year*100+week: year 2
		/// week 3 against year 1 week 50 gives 100+3-50 = 53, so the first sorts later. At equal
		/// time the higher Priority comes first. At equal priority each competition scores
		/// Type*100+50-Level and the larger sorts first; same type 1 with levels 2 and 3 gives 148
		/// and 147, so level 2 leads. The same instance compares equal.
		/// </summary>
		public static int CompareMatchesForPriority(MatchInPlayManagementData match1, MatchInPlayManagementData match2) {
			if (match1 == match2) return 0;
			else {
				if (match1.match.matchData.calendarTime == match2.match.matchData.calendarTime) {
					if (match1.match.Priority == match2.match.Priority) {
						CompetitionData competition1 = match1.match.competition.Competition;
						CompetitionData competition2 = match2.match.competition.Competition;
						int calcLevel1 =((int)competition1.Type) * 100 + 50 - competition1.Level;
						int calcLevel2 =((int)competition2.Type) * 100 + 50 - competition2.Level;
						return -Math.Sign(calcLevel1- calcLevel2);
					}
					else {
						return  - Math.Sign(match1.match.Priority - match2.match.Priority);
					}
				}
				else return Math.Sign((match1.match.matchData.calendarTime.year - match2.match.matchData.calendarTime.year)*100 + match1.match.matchData.calendarTime.week - match2.match.matchData.calendarTime.week);
		 	}
		}
		/// <summary>
		/// Same ordering as the overload above, applied to bare Match objects.
		/// </summary>
		public static int CompareMatchesForPriority(Match match1, Match match2) {
			if (match1 == match2) return 0;
			else {
				if (match1.matchData.calendarTime == match2.matchData.calendarTime) {
					if (match1.Priority == match2.Priority) {
						CompetitionData competition1 = match1.competition.Competition;
						CompetitionData competition2 = match2.competition.Competition;
						int calcLevel1 =((int)competition1.Type) * 100 + 50 - competition1.Level;
						int calcLevel2 =((int)competition2.Type) * 100 + 50 - competition2.Level;
						return -Math.Sign(calcLevel1- calcLevel2);
					}
					else {
						return  - Math.Sign(match1.Priority - match2.Priority);
					}
				}
				else return Math.Sign((match1.matchData.calendarTime.year - match2.matchData.calendarTime.year)*100 + match1.matchData.calendarTime.week - match2.matchData.calendarTime.week);
			}
		}	
		public void PrepareMatchForPlay(Match match) {
			// Subscriptions stop here and resume in CompleteMatch. The match must already be
			// registered: an unknown id leaves matchInPlay null and the RedefinePlayers call below
			// throws a NullReferenceException.
			UnregisterAllPlayersEvents();
			MatchInPlayManagementData matchInPlay = GetMatchInPlay(match.Id);
			Team homeTeam = match.HomeTeam;
			Team awayTeam = match.AwayTeam;
			// GenerateTeamFormation builds the final line-ups, where other paths use
			// PreviewTeamFormation for provisional ones.
			List<PlayerInMatch> homeTeamPlayers = FormationGenerator.GenerateTeamFormation(match, homeTeam);
			List<PlayerInMatch> awayTeamPlayers = FormationGenerator.GenerateTeamFormation(match, awayTeam);
			matchInPlay.HomeTeamData.RedefinePlayers(homeTeamPlayers);
			matchInPlay.AwayTeamData.RedefinePlayers(awayTeamPlayers);
			int prevActiveMatchInPlayId = this.activeMatchInPlayId;
			// Set before ActiveMatchInPlay is read, because that property looks the entry up by
			// this id.
			this.activeMatchInPlayId = match.Id;
			ActiveMatchInPlay.SetActive();
			ActiveMatchInPlay.StartPlaying();
			// A started pending match is no longer held, so FriendlyMatchHasBeenGenerated or
			// OnlineFriendlyMatchHasBeenGenerated turns false for it and the next generate call
			// creates a fresh match.
			if (match == this.friendlyMatch) this.friendlyMatch = null;
			if (match == this.onlineFriendlyMatch) this.onlineFriendlyMatch = null;
			else if (match == this.challengeMatch) this.challengeMatch = null;
			if (OnPreparedMatchUpdate!=null) OnPreparedMatchUpdate(PreparedMatchUpdateType.SetFinalFormations, match.Id);
			if (prevActiveMatchInPlayId != this.activeMatchInPlayId) if (OnActiveMatchUpdate!=null) OnActiveMatchUpdate(this.activeMatchInPlayId);
			if (OnUpdate!=null) OnUpdate(MatchesInPlayUpdateType.FormationsUpdated);
		}
		/// <summary>Prepares the match of the players for play.</summary>
		public void PrepareForPlayHumanPlayersMatches()
		{

			// Rebuilds the registry from the open non-friendly matches of human players: entries
			// still listed are kept with refreshed previews, new matches get fresh entries, and
			// entries no longer listed are dropped without a RemovedMatch event. The main player's
			// top-priority match then becomes the active one.
			Dictionary <int, MatchInPlayManagementData> newMatchesInPlay = new Dictionary<int, MatchInPlayManagementData>();
			
			List<int> prevPlayMatchesIds = new List<int>(); 
			foreach (KeyValuePair<int, MatchInPlayManagementData> matchInPlayEntry in this.matchesInPlay) {
					prevPlayMatchesIds.Add(matchInPlayEntry.Key);
			}
			
			List<int> updateMatchesInPlayIds = new List<int>();
			List<int> addedMatchesInPlayIds = new List<int>();
			List<int> newMatchesInPlayIds = new List<int>();
			
			ManagementDataManager mngDataManager = ManagementDataManager.GetInstance();
			List<Match> openHumanPlayerMatches = mngDataManager.GetOpenNonfriendlyHumanPlayersMatches();
			// When a friendly match has been generated but isn't registered, any match of Friendly
			// competition type is filtered out of the list.
			if (this.friendlyMatch!=null) {
				if (this.GetMatchInPlay(this.friendlyMatch.Id) == null) {
					List<Match> openMatchesWithoutFriendly = new List<Match>();
					for (int i=0;i < openHumanPlayerMatches.Count;i++) {
						Match match = openHumanPlayerMatches[i];
						if(match.competition.Competition.Type != CompetitionType.Friendly) openMatchesWithoutFriendly.Add(match);
					}
					openHumanPlayerMatches = openMatchesWithoutFriendly;
				}
			}
			for (int i=0 ; i < openHumanPlayerMatches.Count ; i++) {
				Match match = openHumanPlayerMatches[i];
				newMatchesInPlayIds.Add(match.Id);

				Team homeTeam = match.HomeTeam;
				Team awayTeam = match.AwayTeam;
				
				List <PlayerInMatch> homeTeamPlayers = FormationGenerator.PreviewTeamFormation(match, homeTeam);
				List <PlayerInMatch> awayTeamPlayers = FormationGenerator.PreviewTeamFormation(match, awayTeam);
				
				// Reusing the existing entry keeps the same object for anyone already holding it;
				// only its player lists are redefined.
				if (this.matchesInPlay.ContainsKey(match.Id)) {
					this.matchesInPlay[match.Id].HomeTeamData.RedefinePlayers(homeTeamPlayers);
					this.matchesInPlay[match.Id].AwayTeamData.RedefinePlayers(awayTeamPlayers);
					newMatchesInPlay.Add(match.Id, this.matchesInPlay[match.Id]);
					updateMatchesInPlayIds.Add(match.Id);
				}
				else {
					MatchInPlayManagementData matchInPlay = new MatchInPlayManagementData(
																		match,
																		homeTeamPlayers,
																		awayTeamPlayers);
					newMatchesInPlay.Add(match.Id, matchInPlay);
					
					addedMatchesInPlayIds.Add(match.Id);
					
				}
			}
			
			// Copy taken before the swap so the diff below can tell which players left and which
			// joined.
			Dictionary<int, Player> prevHumanPlayersInMatches =  new Dictionary<int, Player>(this.humanPlayersInMatches);
			

			// The old dictionary is cleared and replaced; the entries carried over live on in
			// newMatchesInPlay.
			this.matchesInPlay.Clear();
			this.matchesInPlay = newMatchesInPlay;
			Dictionary<int, Player> actualHumanPlayersInMatches = GetHumanPlayersInMatchesInPLay();
			// Players no longer in any registered match are unsubscribed and dropped, newly
			// present ones are subscribed and added, and players in both sets are left untouched,
			// so this method never subscribes someone already tracked.
			foreach (KeyValuePair<int, Player> playerEntry in prevHumanPlayersInMatches) {
				if (!actualHumanPlayersInMatches.ContainsKey(playerEntry.Key)){
					UnregisterPlayerEvents(playerEntry.Value);
					this.humanPlayersInMatches.Remove(playerEntry.Key);
				}
			}
			foreach (KeyValuePair<int, Player> playerEntry in actualHumanPlayersInMatches) {
				if (!prevHumanPlayersInMatches.ContainsKey(playerEntry.Key)){
					RegisterPlayerEvents(playerEntry.Value);
					this.humanPlayersInMatches.Add(playerEntry.Key, playerEntry.Value);
				}
			}
			// The active match becomes the main player's next match by priority, or none when the
			// main player has no open registered match.
			MatchInPlayManagementData nextMatchInPlay = GetPlayerNextMatch(mngDataManager.MainPlayer);
			int prevActiveMatchInPlayId = this.activeMatchInPlayId;
			if (nextMatchInPlay == null) this.activeMatchInPlayId = NoActiveMatchInPlayId;
			else this.activeMatchInPlayId = nextMatchInPlay.match.Id;
			
			// Order of notices: per-match events first, then the active-match change if any, then
			// one Created notice.
			foreach (int matchId in updateMatchesInPlayIds) {
				if (OnPreparedMatchUpdate!=null) OnPreparedMatchUpdate(PreparedMatchUpdateType.ChangedTemporaryFormations, matchId);
			}
			foreach (int matchId in addedMatchesInPlayIds) {
				if (OnPreparedMatchUpdate!=null) OnPreparedMatchUpdate(PreparedMatchUpdateType.AddedMatch, matchId);
			}
			if (prevActiveMatchInPlayId != this.activeMatchInPlayId) if (OnActiveMatchUpdate!=null) OnActiveMatchUpdate(this.activeMatchInPlayId);
			if (OnUpdate!=null) OnUpdate(MatchesInPlayUpdateType.Created);
		}
		private void UpdatePreviousMatch() {
			// Only a real active id overwrites the previous one, so after the active id is cleared
			// the last real match is still remembered.
			if (this.activeMatchInPlayId != NoActiveMatchInPlayId) {
				this.previousActiveMatchInPlayId = this.activeMatchInPlayId;
			}
			if (this.previousActiveMatchInPlayId == NoActiveMatchInPlayId) {
				this.previousActiveMatchInPlay =  null;
			}
			else  {
				MatchInPlayManagementData prevActiveMatchInPlay = GetMatchInPlay(this.previousActiveMatchInPlayId);
				// If the previous id's entry is already gone, the stored Match is left as it was.
				if (prevActiveMatchInPlay == null) return;
				this.previousActiveMatchInPlay = prevActiveMatchInPlay.match;
			}
		}
		/// <summary>Plays the match.</summary>
		/// <param name="match">The match.</param>
		public void PlayMatch(Match match) {
			// Interactive play needs both conditions: the match is on the game's current calendar
			// time and the main player is on one of the teams. Any other match is simulated and
			// completed at once.
			Team homeTeam = match.HomeTeam;
			Team awayTeam = match.AwayTeam;
			if (match.matchData.calendarTime == ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime) {
				if (homeTeam.MainPlayerPlaysHere() || awayTeam.MainPlayerPlaysHere()) {
					PlayMatchWithInteractiveSimulation(match);
					return;
				}
			}
			PlayMatchWithQuickSimulation(match);
			return;
		}
		
		/// <summary>Plays the match with interactive simulation.</summary>
		private void PlayMatchWithInteractiveSimulation(Match match) {
			// Registers the match with previewed formations and makes it active. Dictionary.Add
			// throws if the id is already registered, so the generate methods here check
			// GetMatchInPlay before calling PlayMatch.
			Team homeTeam = match.HomeTeam;
			Team awayTeam = match.AwayTeam;
			List<PlayerInMatch> homeTeamPlayers = FormationGenerator.PreviewTeamFormation(match, homeTeam);
			List<PlayerInMatch> awayTeamPlayers = FormationGenerator.PreviewTeamFormation(match, awayTeam);
			MatchInPlayManagementData matchInPlay = new MatchInPlayManagementData(match, homeTeamPlayers, awayTeamPlayers);
			this.matchesInPlay.Add (match.Id, matchInPlay);
				List<Player> humanPlayers = match.HomeTeam.HumanPlayers;
				humanPlayers.AddRange(match.AwayTeam.HumanPlayers);
				// Each human player of either team is tracked and subscribed once, keyed by
				// Data.HashCode.
				for(int i=0;i < humanPlayers.Count;i++) {
					Player humanPlayer = humanPlayers[i];
					if (!this.humanPlayersInMatches.ContainsKey(humanPlayer.Data.HashCode)){
						this.humanPlayersInMatches.Add(humanPlayer.Data.HashCode,humanPlayer);
						RegisterPlayerEvents(humanPlayer);
					}
				}
			this.activeMatchInPlayId = match.Id;
			// Here the active-match event fires even if the id was already active.
			if (OnActiveMatchUpdate!=null) OnActiveMatchUpdate(this.activeMatchInPlayId);
			if (OnPreparedMatchUpdate!=null) OnPreparedMatchUpdate(PreparedMatchUpdateType.SetFinalFormations, match.Id);
			if (OnUpdate!=null) OnUpdate(MatchesInPlayUpdateType.AddedMatches);
		}

		/// <summary>
		/// Moves the home value toward the away value by the given fraction and clamps to 0..20;
		/// home 10, away 14, modificator 0.5 gives 10-(-4)*0.5 = 12.
		/// </summary>
		private float SkillModifier(float home, float away, float modificator)
		{
			return Mathf.Clamp(home - (home - away) * modificator, 0, 20);
		}

		/// <summary>Plays the match with quick simulation.</summary>
		private void PlayMatchWithQuickSimulation(Match match) {

			ManagementDataManager dataManager = ManagementDataManager.GetInstance();
			// The returned teams aren't kept; the calls are made for their effect under
			// TeamNotFoundReaction.LoadTeamsAsset.
			dataManager.GetTeamById(match.matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			dataManager.GetTeamById(match.matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset);

			// Collect data
			List<CompetitionInstancePhaseData> phasesData = new List<CompetitionInstancePhaseData>();
			match.competition.GetPhases(ref phasesData);
			// Phase, group and match numbers are 1-based, hence the -1 on each index. This stored
			// row is edited and written back below.
			MatchData matchData = phasesData[match.phaseNum - 1].groups[match.groupNum - 1].matches[match.matchNum - 1];
			FootballMatchData matchDataConverter = DbToSimConverter.ConvertMatchData(match);
			
			int maxGoals = -1;
			int minGoals = -1;
			// The bounds handed to the simulator depend on the end condition: fixed values for
			// DifferentGoals and AnyResult, otherwise the first-leg twin's home goals as maxGoals
			// and away goals as minGoals.
			switch (match.ResultEndCondition) {
				case MatchResultEndCondition.DifferentGoals:
					maxGoals = -1;
					minGoals = -1;
					break;
				case MatchResultEndCondition.AnyResult:
					maxGoals = -2;
					minGoals = -2;
					break;
				default:
					maxGoals = match.FirstLegTwinMatch.matchData.goalsHomeTeam;
					minGoals = match.FirstLegTwinMatch.matchData.goalsAwayTeam;
					break;
			}

            // One simulator is kept and re-fed with each match's data.
            if (matchAutoSimulator == null) matchAutoSimulator = new AutoSimulator(matchDataConverter, maxGoals, minGoals);
			else matchAutoSimulator.SetSimulationData(matchDataConverter, maxGoals, minGoals);
			
			//Simulate
			int homeGoals;
			int awayGoals;
			int penaltyGoalsHome;
			int penaltyGoalsAway;
			
			SimulatorMatchData simResult =  matchAutoSimulator.Simulate();
			
			//Extract data
			homeGoals = simResult.TeamGoals[simResult.Team1];
			// Team1 is read as the home side and Team2 as the away side.
			awayGoals = simResult.TeamGoals[simResult.Team2];
			
			// Penalty goals are stored as -1 when no penalties were kicked, which keeps a shootout
			// score of 0 apart from no shootout.
			if (simResult.PenaltiesData.KickedPenalties > 0) {
				penaltyGoalsHome = simResult.PenaltiesData.TeamPenaltiesGoal[simResult.Team1];
				penaltyGoalsAway = simResult.PenaltiesData.TeamPenaltiesGoal[simResult.Team2];
			} else {
				penaltyGoalsHome = -1;
				penaltyGoalsAway = -1;
			}

			// Update data with simulation data
			matchData.goalsHomeTeam = homeGoals;
			matchData.goalsAwayTeam = awayGoals;
			matchData.penaltyGoalsHomeTeam = penaltyGoalsHome;
			matchData.penaltyGoalsAwayTeam = penaltyGoalsAway;
			// The edited row goes back into its phase and is applied without outcomes or a status
			// update; match.matchData is then replaced so CompleteMatch reads the simulated result
			// from it.
			phasesData[match.phaseNum - 1].groups[match.groupNum - 1].matches[match.matchNum - 1] = matchData;
			match.competition.ApplyDataNoOutcomesNoUpdateStatus(phasesData[match.phaseNum - 1], match.phaseNum);
			match.matchData = matchData;
			CompleteMatch (match);
		}


		/// <summary>Plays the match without main player.</summary>
		/// <param name="match">The match.</param>
		public void PlayMatchWithoutMainPlayer(Match match) {
			// After the simulation has completed the match, the scheduler schedules competitions
			// and matches again.
			PlayMatchWithQuickSimulation(match);
			Scheduler.Instance.ScheduleCompetitionsAndMatches();
		}
		/// <summary>
		/// Starts true because nobody is unsubscribed at creation; UnregisterAllPlayersEvents sets
		/// it false and CompleteMatch checks it.
		/// </summary>
		private bool playersEventsRegistered = true;
		/// <summary>Completes the match.</summary>
		/// <param name="match">The match.</param>
		public void CompleteMatch(Match match) {
			// Resubscribes players unsubscribed by PrepareMatchForPlay or Reset before the
			// consequences below change their stats.
			if (!this.playersEventsRegistered) RegisterAllPlayersEvents();
			// Null when the match isn't registered; then the per-player consequences, the
			// previous-match update and the CompletedMatch calls below are skipped.
			MatchInPlayManagementData matchInPlay = GetMatchInPlay(match.Id);
			ManagementDataManager manDataManager = ManagementDataManager.GetInstance();
			CompetitionData competition = match.competition.Competition;
			Team homeTeam =  manDataManager.GetTeamById(match.matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			Team awayTeam = manDataManager.GetTeamById(match.matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			List<CompetitionInstancePhaseData> phasesData = new List<CompetitionInstancePhaseData>();
			match.competition.GetPhases(ref phasesData);

			// Update match data while keeping original date and week
			MatchData matchData = phasesData[match.phaseNum - 1].groups[match.groupNum - 1].matches[match.matchNum - 1];
			// Only the result fields and extraTime are copied from match.matchData onto the stored
			// row, so its other fields stay as stored; open=false closes the match, which
			// CleanPlayedMatches relies on.
			matchData.goalsHomeTeam = match.matchData.goalsHomeTeam;
			matchData.goalsAwayTeam = match.matchData.goalsAwayTeam;
			matchData.penaltyGoalsHomeTeam = match.matchData.penaltyGoalsHomeTeam;
			matchData.penaltyGoalsAwayTeam = match.matchData.penaltyGoalsAwayTeam;
			matchData.extraTime = match.matchData.extraTime;
			matchData.open = false;


			phasesData[match.phaseNum - 1].groups[match.groupNum - 1].matches[match.matchNum - 1] = matchData;
			match.competition.ApplyDataNoOutcomesNoUpdateStatus(phasesData[match.phaseNum-1], match.phaseNum);
			
			// Collect data
			CompetitionType competitionType = competition.Type;
			List<PlayerInTeam> manOfTheMatchCandidates = new List<PlayerInTeam>();
			float manOfTheMatchScore = 0.0f;
			
			//Collect matchConsequencesData from human players
			
			if (homeTeam.MainPlayerPlaysHere()) homeTeam.ApplyMatchResult(matchData.HomeTeamMatchResult);
			else if (awayTeam.MainPlayerPlaysHere()) awayTeam.ApplyMatchResult(matchData.AwayTeamMatchResult);
			
			//Apply MatchEnd Consequences
			if (matchInPlay!=null) {
				// Roll for friend match
				if (UnityEngine.Random.Range(0, 100) < 20 && manDataManager.MainPlayer.MayEnableFriendMatch()) {
					// Reached on a roll below 20 out of 0..99, a one-in-five chance, and only if
					// the main player may enable a friend match. Otherwise finishing a
					// Friendly-competition match disables the friendly match.
					manDataManager.MainPlayer.Data.EnableFriendlyMatch();
				}
				else if (match.competition.Competition.Type == CompetitionType.Friendly) manDataManager.MainPlayer.Data.DisableFriendlyMatch();
				
				List<PlayerInMatch> homePlayersInMatch = matchInPlay.HomeTeamData.Players;
				List<PlayerInMatch> awayPlayersInMatch = matchInPlay.AwayTeamData.Players;
				
				// for cpu players with 0 goals set 5.0f score, but scale on goals:
				//    0 -> 5.0f
				//    1 -> 7.0f
				//    2 -> 8.0f
				//    3 -> 9.0f
				//    4+ -> 9.5f
				for(int i = 0; i < homePlayersInMatch.Count; i++) {
					// CPU players get a goal-based score before evaluation;
					// EvaluatePlayerForManOfTheMatch accumulates candidates and the best score by
					// ref across both teams.
					PlayerInMatch player = homePlayersInMatch[i];
					Player pData = player.Player;
					if (pData.Data.Type == PlayerType.CPU) {
						PlayerMatchPerformance perf = player.Performance;
						perf.score = GetCpuPlayerMatchScore(player.Performance);
						player.Performance = perf;
					}
					MatchConsequences.EvaluatePlayerForManOfTheMatch(pData, homeTeam, player.Performance, ref manOfTheMatchCandidates, ref manOfTheMatchScore);
				}
				for(int i = 0; i < awayPlayersInMatch.Count; i++) {
					PlayerInMatch player = awayPlayersInMatch[i];
					Player pData = player.Player;
					if (pData.Data.Type == PlayerType.CPU) {
						PlayerMatchPerformance perf = player.Performance;
						perf.score = GetCpuPlayerMatchScore(player.Performance);
						player.Performance = perf;
					}
					MatchConsequences.EvaluatePlayerForManOfTheMatch(pData, awayTeam, player.Performance, ref manOfTheMatchCandidates, ref manOfTheMatchScore);
				}

				PlayerInTeam manOfTheMatchPlayer;
				// A single candidate wins outright. With several, human candidates are preferred
				// and one is picked at random, otherwise any candidate is; Unity's integer
				// Random.Range excludes the upper bound, so the index stays in range.
				if (manOfTheMatchCandidates.Count == 1) {
					manOfTheMatchPlayer = manOfTheMatchCandidates[0];
				}
				else {
					// prioritize human players vs cpu players
					List<PlayerInTeam> humanCandidates = new List<PlayerInTeam>();
					for(int i = 0; i < manOfTheMatchCandidates.Count; i++) {
						PlayerInTeam candidate = manOfTheMatchCandidates[i];
						if (candidate.player.Data.Type != PlayerType.CPU) {
							humanCandidates.Add(candidate);
						}
					}
					if (humanCandidates.Count > 0) {
						manOfTheMatchPlayer = humanCandidates[UnityEngine.Random.Range(0, humanCandidates.Count)];
					}
					else {
						manOfTheMatchPlayer = manOfTheMatchCandidates[UnityEngine.Random.Range(0, manOfTheMatchCandidates.Count)];
					}
				}
				
				// The chosen player is flagged before end-of-match consequences are applied, so
				// those consequences see manOfTheMatch set. Every line-up player gets the
				// consequences with the played flag true.
				for(int i = 0; i < homePlayersInMatch.Count; i++) {
					PlayerInMatch pim = homePlayersInMatch[i];
					Player p = pim.Player;
					if (p.Data.HashCode == manOfTheMatchPlayer.player.Data.HashCode) {
						PlayerMatchPerformance perf = pim.Performance;
						perf.manOfTheMatch = true;
						pim.Performance = perf;
					}
					MatchConsequences.ApplyPlayerEndMatchConsequences(p , homeTeam, match, matchData.HomeTeamMatchResult, pim.Performance, competitionType, true, pim.SubstitutionReason);
				}
				for(int i = 0; i < awayPlayersInMatch.Count; i++) {
					PlayerInMatch pim = awayPlayersInMatch[i];
					Player p = pim.Player;
					if (p == manOfTheMatchPlayer.player) {
						PlayerMatchPerformance perf = pim.Performance;
						perf.manOfTheMatch = true;
						pim.Performance = perf;
					}
					MatchConsequences.ApplyPlayerEndMatchConsequences(p , awayTeam, match, matchData.AwayTeamMatchResult, pim.Performance, competitionType, true, pim.SubstitutionReason);
				}

				List<Player> homeTeamUnconvocatedPlayers = matchInPlay.HomeTeamData.UnconvocatedPlayers;
				List<Player> awayTeamUnconvocatedPlayers = matchInPlay.AwayTeamData.UnconvocatedPlayers;
				// Unconvocated players share one blank performance marked removedFromPlay and get
				// consequences with the played flag false and SubstitutionReason.Unknown.
				PlayerMatchPerformance performance = new PlayerMatchPerformance {
					manOfTheMatch = false,
					failedActions = 0,
					numGoals = 0,
					numAssists = 0,
					playedShots = 0,
					playedPenalties = 0,
					playedPasses = 0,
					playedReceivings = 0,
					playedTackles = 0,
					missCorners = 0,
					missDribblings = 0,
					missFreekicks = 0,
					missPasses = 0,
					missReceivings = 0,
					missShots = 0,
					missPenalties = 0,
					missTackles = 0,
					maxGoalDistance = 0.0f,
					maxAssistDistance = 0.0f,
					maxPassageDistance = 0.0f,
					totPassagesDistance = 0.0f,
					gainedXp = 0,
					score = 0.0f,
					removedFromPlay = true,
					replaced = false
				};
				for (int i = 0 ; i < homeTeamUnconvocatedPlayers.Count ; i++) {
					Player player = homeTeamUnconvocatedPlayers[i];
					MatchConsequences.ApplyPlayerEndMatchConsequences(player, homeTeam, match, matchData.HomeTeamMatchResult, performance, competitionType, false, SubstitutionReason.Unknown);
				}			
				for (int i = 0 ; i < awayTeamUnconvocatedPlayers.Count ; i++) {
					Player player = awayTeamUnconvocatedPlayers[i];
					MatchConsequences.ApplyPlayerEndMatchConsequences(player, awayTeam, match, matchData.AwayTeamMatchResult, performance, competitionType, false, SubstitutionReason.Unknown);
				}
			}

			// Players of both teams get LastMatchOfOwnTeam set to this match.
			for (int i=0;i<match.HomeTeam.Players.Count;i++) {
				Player player = match.HomeTeam.Players[i];
				player.LastMatchOfOwnTeam = match;
			}
			for (int i=0;i<match.AwayTeam.Players.Count;i++) {
				Player player = match.AwayTeam.Players[i];
				player.LastMatchOfOwnTeam = match;
			}
			
			// Check for end of matchWeek
			if (phasesData[match.phaseNum - 1].GroupWeekIsComplete(match.groupNum, match.matchData.calendarTime)) {
				// Runs when GroupWeekIsComplete reports the group's week done. Round-robin groups
				// get a fresh ranking applied with full ApplyData; knockout groups get winner and
				// loser lists at matching indexes.
				CompetitionPhaseData phaseData = competition.Phases[match.phaseNum - 1];
				if (phaseData.type == CompetitionPhaseType.RoundRobin) {
					List<RankingData> ranking = match.competition.GeneratePhaseGroupRanking(match.phaseNum, match.groupNum);
					CompetitionInstancePhaseData phase = phasesData[match.phaseNum - 1];
					CompetitionInstanceGroup group = phase.groups[match.groupNum - 1];
					group.ranking = ranking;
					phase.groups[match.groupNum - 1] = group;
					phasesData[match.phaseNum - 1] = phase;
					match.competition.ApplyData(phase, match.phaseNum);
				}
				else if (phaseData.legs==CompetitionPhaseLegs.One) {
					// One leg: each group match adds its winner and loser at the same index of the
					// two lists.
					List<TeamId> matchAdvancedTeamsIds = new List<TeamId>();
					List<TeamId> matchNonAdvancedTeamsIds = new List<TeamId>();
					CompetitionInstancePhaseData phase = phasesData[match.phaseNum -1];
					CompetitionInstanceGroup group = phase.groups[match.groupNum -1];
					List<MatchData> groupMatches = group.matches;
					for(int i=0;i < groupMatches.Count;i++){
						MatchData groupMatch = groupMatches[i];
						TeamId advancedTeamId = groupMatch.WinnerId;
						TeamId nonAdvancedTeamId = groupMatch.LooserId;
						matchAdvancedTeamsIds.Add(advancedTeamId);
						matchNonAdvancedTeamsIds.Add(nonAdvancedTeamId);
					}
					group.winnerIds = matchAdvancedTeamsIds;
					group.loosersIds = matchNonAdvancedTeamsIds;
					phase.groups[match.groupNum -1] = group;
					phasesData[match.phaseNum -1] = phase;
					match.competition.ApplyDataNoOutcomesNoUpdateStatus(phase, match.phaseNum);
				}
				else if (match.matchData.leg == CompetitionLeg.Second) {
					// Two legs: only the second-leg match settles the ties. Matches in the first
					// half of the group pair with those in the second half at the same offset;
					// with 4 matches, 0 pairs with 2 and 1 with 3.
					List<TeamId> matchAdvancedTeamsIds = new List<TeamId>();
					List<TeamId> matchNonAdvancedTeamsIds = new List<TeamId>();
					CompetitionInstancePhaseData phase = phasesData[match.phaseNum -1];
					CompetitionInstanceGroup group = phase.groups[match.groupNum - 1];
					List<MatchData> groupMatches = group.matches;
					for (int i = groupMatches.Count/2; i < groupMatches.Count; i++) {
						MatchData matchWeek2 = groupMatches[i];
						MatchData matchWeek1 = groupMatches[i- groupMatches.Count/2];
						string competitionName = competition.Name + " (Y" + match.competition.Year.ToString() + ") - " + match.CompetitionPhase.name;

						DirectMatchResult directSeriesResult = TwoLegsMatchesResult(matchWeek1, matchWeek2, match.CompetitionPhase.rankingTieSolutionSteps);
						matchAdvancedTeamsIds.Add(directSeriesResult.winnerId);
						matchNonAdvancedTeamsIds.Add(directSeriesResult.looserId);
					}
					group.winnerIds = matchAdvancedTeamsIds;
					group.loosersIds = matchNonAdvancedTeamsIds;
					phase.groups[match.groupNum -1] = group;
					phasesData[match.phaseNum -1] = phase;
					match.competition.ApplyDataNoOutcomesNoUpdateStatus(phase, match.phaseNum);
				}
			}

			// Check for end of phase
			if (match.competition.PhaseIsComplete(match.phaseNum)) {
				// Checked after the week handling, so a final week's ranking or winners are
				// applied before the phase is marked Completed.
				CompetitionInstancePhaseData phase = phasesData[match.phaseNum - 1];
				phase.status = CompetitionStatus.Completed;
				phasesData[match.phaseNum - 1] = phase;
				match.competition.ApplyData(phase, match.phaseNum);
			}

			// Update competition and match
			if (matchInPlay != null) UpdatePreviousMatch();
			
			// League first-leg consequences run when a final-outcome league phase reaches its last
			// first-leg match and the competition is the main player's current league.
			if (competition.MacroType == CompetitionMacroType.League) {
				if (match.CompetitionPhase.outcome == CompetitionPhaseOutcome.Final) {
					if (match.IsLastMatchOfFirstLeg()) {
						if(competition.HashCode == manDataManager.MainPlayer.Club.CurrentLeagueId) {
							Scheduling.ApplyEndMainPlayerLeagueFirstLegConsequences();
						}
					}
				}
			}
			
			//Apply matchConsequences for human players
			//------------------
			if (matchInPlay != null) {
				// Every player of both teams of a registered match, not only the line-up, is told
				// the match completed.
				List<Player> homeTeamPlayers = matchInPlay.HomeTeamData.Team.Players;
				List<Player> awayTeamPlayers = matchInPlay.AwayTeamData.Team.Players;
				for (int i=0; i < homeTeamPlayers.Count;i++) {
					homeTeamPlayers[i].CompletedMatch(MatchSimulationType.Complete, match);
				}
				for (int i=0; i < awayTeamPlayers.Count;i++) {
					awayTeamPlayers[i].CompletedMatch(MatchSimulationType.Complete, match);
				}
			}

			// Skill bonuses of both teams are cleared at the very end, whichever path was taken.
			homeTeam.ClearSkillsBonus();
			awayTeam.ClearSkillsBonus();
		}
		
		private DirectMatchResult TwoLegsMatchesResult(MatchData firstLegMatch, MatchData secondLegMatch, List<RankingTieSolutionStep> rankingTieSolutionSteps) {
			// Applies the tie-break steps in order and returns at the first that separates the
			// teams; if none does, or the list is empty, the first leg's home team wins. The
			// formulas count the second leg's away side as the first leg's home team.
			DirectMatchResult result = new DirectMatchResult();
			for(int i=0;i<rankingTieSolutionSteps.Count;i++) {
				RankingTieSolutionStep solutionStep = rankingTieSolutionSteps[i];
				switch (solutionStep) {
					case RankingTieSolutionStep.Score:
						int val;
						MatchScores scores1 = CompetitionInstanceData.GetMatchScores(firstLegMatch);
						MatchScores scores2 = CompetitionInstanceData.GetMatchScores(secondLegMatch);
						// Margin of the first-leg home team over both legs; 2-1 then 1-1 gives
						// 2-1-1+1 = 1, so the first-leg home team advances.
						val = scores1.homeScore - scores1.awayScore - scores2.homeScore + scores2.awayScore;
						if (val > 0){
							result.winnerId = firstLegMatch.homeTeamId;
							result.looserId = firstLegMatch.awayTeamId;
							return result;
						}
						else if (val < 0) {
							result.winnerId = firstLegMatch.awayTeamId;
							result.looserId = firstLegMatch.homeTeamId;							
							return result;
						}
						break;
					case RankingTieSolutionStep.DirectMatchesGoals:
						// Same margin on the raw goal fields rather than the match scores.
						val = firstLegMatch.goalsHomeTeam - firstLegMatch.goalsAwayTeam - secondLegMatch.goalsHomeTeam + secondLegMatch.goalsAwayTeam;
						if (val > 0){
							result.winnerId = firstLegMatch.homeTeamId;
							result.looserId = firstLegMatch.awayTeamId;							
							return result;
						}
						else if (val < 0) {
							result.winnerId = firstLegMatch.awayTeamId;
							result.looserId = firstLegMatch.homeTeamId;							
							return result;
						}
						break;
					case RankingTieSolutionStep.DirectAwayMatchesGoals:
						// First-leg home team's away goals (second leg) minus the other team's
						// (first leg); 1-2 then 0-1 is 2-2 on aggregate and gives 1-2 = -1, so the
						// first-leg away team advances.
						val = secondLegMatch.goalsAwayTeam -  firstLegMatch.goalsAwayTeam;
						if (val > 0){
							result.winnerId = firstLegMatch.homeTeamId;
							result.looserId = firstLegMatch.awayTeamId;							
							return result;
						}
						else if (val < 0) {
							result.winnerId = firstLegMatch.awayTeamId;
							result.looserId = firstLegMatch.homeTeamId;							
							return result;
						}
						break;
					default:
						break;
				}
			}
			result.winnerId = firstLegMatch.homeTeamId;
			result.looserId = firstLegMatch.awayTeamId;							
			return result;
		}
		
		/// <summary>Cleans the played matches.</summary>
		public void CleanPlayedMatches() {

			// Ids are collected first because removing from a Dictionary while enumerating it
			// throws. Each removal raises its own pair of events.
			List<int> matchesToDispose = new List<int>();
			foreach (KeyValuePair<int, MatchInPlayManagementData> matchInPlayEntry in this.matchesInPlay) {
				if (!matchInPlayEntry.Value.match.matchData.open) {
					matchesToDispose.Add(matchInPlayEntry.Key);
				}
			}
			
			for(int i = 0; i < matchesToDispose.Count; i++) {
				RemoveMatchInPlay(matchesToDispose[i]);
			}
		}
		
		public Match GenerateAndScheduleFriendlyMatch(Player player,  FriendlyMatchGeneration.FriendlyMatchAdversaryPriority priority) {
			// Keeps the pending friendly while it is compatible, regenerating it otherwise;
			// renewList makes a registered entry be removed and played again. PlayMatch then
			// registers it for interactive play, or simulates and completes it at once when it
			// isn't on the current calendar time or lacks the main player. Returns null if
			// generation produced nothing.
			bool renewList = false;
			if (this.friendlyMatch!=null) {
				if (!FriendlyMatchGeneration.FriendlyMatchIsCompatible(player, this.friendlyMatch)) {
					FriendlyMatchGeneration.DeleteIncompleteFriendlyMatches();
					this.friendlyMatch = null;
					renewList = true;
				}
				else {
					if (FriendlyMatchGeneration.UpdateFriendlyMatch(this.friendlyMatch)) renewList  = true;
				}
			}
			
			if (this.friendlyMatch == null) {
				Match match = FriendlyMatchGeneration.GenerateFriendlyMatch(player, priority);
				this.friendlyMatch = match;
				renewList = true;
			}
			if (this.friendlyMatch != null) {
				if (renewList) if (GetMatchInPlay( this.friendlyMatch.Id ) != null) RemoveMatchInPlay(this.friendlyMatch);
				if (GetMatchInPlay( this.friendlyMatch.Id ) == null) PlayMatch(this.friendlyMatch);
			}
			return this.friendlyMatch;
		}
		
		public Match GenerateAndScheduleOnlineFriendlyMatch(Team playerTeam, Team adversaryTeam) {
			bool renewList = false;
			// Any previous online friendly is always discarded, with its incomplete matches
			// deleted and its entry removed, before a new one is generated for the given teams.
			if (this.onlineFriendlyMatch != null) {
				OnlineFriendlyMatchGeneration.DeleteIncompleteOnlineFriendlyMatches();
				if (GetMatchInPlay( this.onlineFriendlyMatch.Id ) != null) RemoveMatchInPlay(this.onlineFriendlyMatch);
				this.onlineFriendlyMatch = null;
				renewList = true;
			}
			
			Match match = OnlineFriendlyMatchGeneration.GenerateOnlineFriendlyMatch(playerTeam, adversaryTeam);
			this.onlineFriendlyMatch = match;
			renewList = true;
			if (this.onlineFriendlyMatch != null &&  GetMatchInPlay( this.onlineFriendlyMatch.Id ) == null) PlayMatch(this.onlineFriendlyMatch);
			return this.onlineFriendlyMatch;
		}
		
		public bool FriendlyMatchHasBeenGenerated {
			get {
				return this.friendlyMatch != null;
			}
		}
		
		public bool OnlineFriendlyMatchHasBeenGenerated {
			get {
				return this.onlineFriendlyMatch != null;
			}
		}
		
		public Match FriendlyMatch {
			get {
				return this.friendlyMatch;
			}
		}
		
		public Match OnlineFriendlyMatch {
			get {
				return this.onlineFriendlyMatch;
			}
		}
		
		
		public bool UnscheduleFriendlyMatch() {
			// Only the registration is removed; the match stays held, so
			// FriendlyMatchHasBeenGenerated remains true. Returns false when nothing was
			// registered.
			if (this.friendlyMatch!=null && GetMatchInPlay( this.friendlyMatch.Id) != null) {
				RemoveMatchInPlay(this.friendlyMatch);
				return true;
			}
			return false;
		}
		
		public bool UnscheduleOnlineFriendlyMatch() {
			// Same as UnscheduleFriendlyMatch for the online friendly.
			if (this.onlineFriendlyMatch!=null && GetMatchInPlay( this.onlineFriendlyMatch.Id) != null) {
				RemoveMatchInPlay(this.onlineFriendlyMatch);
				return true;
			}
			return false;
		}
		

		
		private Match challengeMatch;
		public void DeleteChallengeMatch() {
			// Clears the reference without touching any matchesInPlay entry for the match;
			// UnscheduleChallengeMatch does that removal.
			ChallengeGeneration.DeleteIncompleteChallengeMatches();
			this.challengeMatch = null;
		}
		public Match GenerateAndScheduleChallengeMatch(Player player, int level) {
			// Same keep, update or regenerate pattern as GenerateAndScheduleFriendlyMatch, applied
			// to the challenge match.
			bool renewList = false;
			if (this.challengeMatch!=null) {
				if (!ChallengeGeneration.ChallengeMatchIsCompatible(player, this.challengeMatch)) {
					ChallengeGeneration.DeleteIncompleteChallengeMatches();
					this.challengeMatch = null;
					renewList = true;
				}
				else {
					if (ChallengeGeneration.UpdateChallengeMatch(this.challengeMatch)) renewList  = true;
				}
			}
			
			if (this.challengeMatch == null) {
				Match match = ChallengeGeneration.GenerateChallengeMatch(player);
				this.challengeMatch = match;
				renewList = true;
			}
			if (this.challengeMatch != null) {
				if (renewList) if (GetMatchInPlay( this.challengeMatch.Id ) != null) RemoveMatchInPlay(this.challengeMatch);
				if (GetMatchInPlay( this.challengeMatch.Id ) == null) PlayMatch(this.challengeMatch);
			}
			return this.challengeMatch;
		}
		
		public bool UnscheduleChallengeMatch() {
			if (this.challengeMatch!=null && GetMatchInPlay( this.challengeMatch.Id) != null) {
				RemoveMatchInPlay(this.challengeMatch);
				return true;
			}
			return false;
		}

		public static float GetCpuPlayerMatchScore(PlayerMatchPerformance playerPerformance) {
			// Only numGoals is read; the other performance fields leave the score unchanged.
			if (playerPerformance.numGoals == 0) {
				return 5.0f;
			} else if (playerPerformance.numGoals <= 3) {
				return 6.0f + playerPerformance.numGoals;
			} 
			return 9.5f;
		}

		public void MainPlayerCompletedMatch(MatchSimulationType simulationType, Match match) {
			// Counts for the lifetime of the singleton; Reset doesn't zero it.
			numMainPlayerCompletedMatchesInGameSession++;
		}
		
		public int NumMainPlayerCompletedMatchesInGameSession {
			get {
				return numMainPlayerCompletedMatchesInGameSession;
			}
		}

		private int numMainPlayerCompletedMatchesInGameSession;
		public void PlayOnlineMatch(TeamId playerTeamId, TeamId adversaryTeamId) 
		{
			// Resolves both ids with TeamNotFoundReaction.LoadTeamsAsset, then follows the Team
			// overload.
			ManagementDataManager dataManager = ManagementDataManager.GetInstance();
			Team playerTeam = dataManager.GetTeamById(playerTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			Team adversaryTeam = dataManager.GetTeamById(adversaryTeamId, TeamNotFoundReaction.LoadTeamsAsset);

			PlayOnlineMatch(playerTeam, adversaryTeam);
		}

		public void PlayOnlineMatch(Team playerTeam, Team adversaryTeam) {
			// Does nothing when online play isn't allowed. Otherwise schedules a fresh online
			// friendly, runs pre-play data handling, disables UI colliders, removes the skill
			// popup when a match is active, plays the popup-out effect and begins the multiplayer
			// match mode.
			if (GameLogic.GameInfo.CanPlayOnline()) {
				GenerateAndScheduleOnlineFriendlyMatch(playerTeam, adversaryTeam);

				ManagementScheduler.HandleDataOnPrePlayOnlineMatch();
				UIController.Menu.DisableUIColliders();

				// GetInstance returns this same singleton.
				MatchPlayer mp = MatchPlayer.GetInstance();
				if (mp.ActiveMatchInPlayId != MatchPlayer.NoActiveMatchInPlayId)
				{
					MatchInPlayManagementData activeMatchInPlay = mp.ActiveMatchInPlay;
					MatchInPlayTeamData humanTeam = activeMatchInPlay.TeamWithConvocatedPlayerOfType(PlayerType.Main);
					UIController.Menu.RemovePopup("PopupSkill".GetHashCode());

				}
				GameFXManager.Instance.Play("popupOut");
				GameModes.ZenmeLorGameModeLauncher.Instance.BeginMode(GameModes.GameMode.MultiplayerMatch);
			}
		}
		
		#endregion
	}
}

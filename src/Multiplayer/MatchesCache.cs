/*
 * Keeps a local list of matches and runs asynchronous match commands through policy objects held
 * in swappable fields. Each public command gives its policy two arrays, one for success and one
 * for errors, each holding an internal handler first and the caller's optional callback second.
 * The success handlers for retrieval and creation write results into the list; each success
 * handler raises its own event, and every command that changes a match also raises OnMatchSynced.
 * Error handlers raise their own event, then OnMatchSyncError for match-changing commands, then
 * OnError. The two Configure overrides decide which policy variant fills each field.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer
{
	public class MatchesCache : SessionAuthHolder
	{		
		/// <summary>
		/// Entries are added only through StoreInCache, which replaces by serverId, so no two
		/// entries share a serverId and the positions of existing entries stay stable.
		/// </summary>
		private List<Match> _matches;
		/// <summary>
		/// The policy fields are assigned only in the Configure overrides, and every public command
		/// dereferences its field without a check, so one of those overrides must have run before
		/// any command.
		/// </summary>
		private Policy.P_QueryMatches _policyQueryMatches;
		/// <summary>
		/// Has the same policy type as _policyQueryMatches but serves RetrieveMatches, so the two
		/// lookup paths can be given different variants, as the unauthorized configuration does.
		/// </summary>
		private Policy.P_QueryMatches _policyRetrieveMatches;
		private Policy.P_CreateMatch _policyCreateMatch;
		private Policy.P_JoinMatch _policyJoinMatch;
		private Policy.P_ResignMatch _policyResignMatch;
		private Policy.P_ExpireMatch _policyExpireMatch;
		private Policy.P_CloseMatch _policyCloseMatch;
		private Policy.P_CloseTurn _policyCloseTurn;
		private Policy.P_UpdateSlot _policyUpdateSlot;
	
		/// <summary>
		/// Builds a fresh SessionAuth and defers to the auth constructor.
		/// </summary>
		public MatchesCache() : this(new SessionAuth()) { }
		public MatchesCache(SessionAuth auth) : base(auth) 
		{
			// Starts empty; StoreInCache fills it and Clear empties it.
			_matches = new List<Match>();
		}
		
		/// <summary>
		/// Catch-all error event, raised last by every error handler, after its specific event.
		/// </summary>
		public event Action<MultiplayerCommandError, string> OnError;
		public event Action<List<Match>> OnMatchesRetrieved;
		public event Action<MultiplayerCommandError, string> OnMatchesRetrieveError;
		public event Action<List<Match>> OnMatchCreated;
		public event Action<MultiplayerCommandError, string> OnMatchCreateError;
		public event Action<List<Match>> OnMatchJoined;
		public event Action<MultiplayerCommandError, string> OnMatchJoinError;
		public event Action<List<Match>> OnMatchResigned;
		public event Action<MultiplayerCommandError, string> OnMatchResignError;
		public event Action<List<Match>> OnMatchExpired;
		public event Action<MultiplayerCommandError, string> OnMatchExpireError;
		public event Action<List<Match>> OnMatchClosed;
		public event Action<MultiplayerCommandError, string> OnMatchCloseError;
		public event Action<List<Match>> OnTurnClosed;
		public event Action<MultiplayerCommandError, string> OnTurnCloseError;
		public event Action<List<Match>> OnSlotUpdated;
		public event Action<MultiplayerCommandError, string> OnSlotUpdateError;
		/// <summary>
		/// Raised after the specific success event by create, join, resign, expire, close, close
		/// turn and update slot, but not by retrieval.
		/// </summary>
		public event Action<List<Match>> OnMatchSynced;
		/// <summary>
		/// Raised between the specific error event and OnError by every mutating command's error
		/// handler; retrieval errors skip it.
		/// </summary>
		public event Action<MultiplayerCommandError, string> OnMatchSyncError;
	
		/// <summary>
		/// Unauthorized sessions get the _Exec variant only for QueryMatches; every other field,
		/// RetrieveMatches included, gets its _NoExec variant.
		/// </summary>
		protected override void ConfigureUnauthorizedAuth ()
		{
			_policyQueryMatches = new Policy.P_QueryMatches_Exec();
			_policyRetrieveMatches = new Policy.P_QueryMatches_NoExec();
			_policyCreateMatch = new Policy.P_CreateMatch_NoExec();
			_policyJoinMatch = new Policy.P_JoinMatch_NoExec();
			_policyResignMatch = new Policy.P_ResignMatch_NoExec();
			_policyExpireMatch = new Policy.P_ExpireMatch_NoExec();
			_policyCloseMatch = new Policy.P_CloseMatch_NoExec();
			_policyCloseTurn = new Policy.P_CloseTurn_NoExec();
			_policyUpdateSlot = new Policy.P_UpdateSlot_NoExec();
		}
		
		/// <summary>
		/// Authorized sessions get the _Exec variant for all nine policy fields.
		/// </summary>
		protected override void ConfigureAuthorizedAuth ()
		{
			_policyQueryMatches = new Policy.P_QueryMatches_Exec();
			_policyRetrieveMatches = new Policy.P_QueryMatches_Exec();
			_policyCreateMatch = new Policy.P_CreateMatch_Exec();
			_policyJoinMatch = new Policy.P_JoinMatch_Exec();
			_policyResignMatch = new Policy.P_ResignMatch_Exec();
			_policyExpireMatch = new Policy.P_ExpireMatch_Exec();
			_policyCloseMatch = new Policy.P_CloseMatch_Exec();
			_policyCloseTurn = new Policy.P_CloseTurn_Exec();
			_policyUpdateSlot = new Policy.P_UpdateSlot_Exec();
		}
		
		/// <summary>
		/// Empties only the local list; no policy is called and no event is raised.
		/// </summary>
		public void Clear()
		{
			_matches.Clear();
		}
	
		#region MatchesCache Interface
		/// <summary>
		/// Looks matches up by ids, type and optional status filters; null filter arrays and a null
		/// caller callback are passed to the policy unchanged.
		/// </summary>
		public void QueryMatches(string matchId, string profileId, string matchType, ServerMatchStatus[] statuses = null, ServerMatchStatus[] profileStatuses = null, Action<List<Match>> callback = null, Action<MultiplayerCommandError, string> callbackError = null)
		{
			_policyQueryMatches.GetMatches(matchId, profileId, matchType, statuses, profileStatuses,
				new Action<List<Match>>[]{ HandleOnRetrieveMatches, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnRetrieveMatchesError, callbackError });
		}
		
		/// <summary>
		/// Shares the result path of QueryMatches but is keyed by a Profile and routed through
		/// _policyRetrieveMatches instead.
		/// </summary>
		public void RetrieveMatches(Profile profile, ServerMatchStatus[] statuses = null, ServerMatchStatus[] profileStatuses = null, Action<List<Match>> callback = null, Action<MultiplayerCommandError, string> callbackError = null)
		{
			_policyRetrieveMatches.GetMatches(profile, statuses, profileStatuses, 
				new Action<List<Match>>[]{ HandleOnRetrieveMatches, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnRetrieveMatchesError, callbackError });
		}
		
		/// <summary>
		/// Unlike the two lookups, the mutating commands also pass the held auth to the policy
		/// along with the match and profile.
		/// </summary>
		public void CreateMatch(Match match, Profile profile, Action<List<Match>> callback = null, Action<MultiplayerCommandError, string> callbackError = null)
		{
			_policyCreateMatch.CreateMatch(auth, match, profile,
				new Action<List<Match>>[]{ HandleOnCreateMatch, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnCreateMatchError, callbackError });
		}

		public void JoinMatch(Match match, Profile profile, Action<List<Match>> callback = null, Action<MultiplayerCommandError, string> callbackError = null) 
		{ 
			_policyJoinMatch.JoinMatch(auth, match, profile, 
				new Action<List<Match>>[]{ HandleOnJoinMatch, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnJoinMatchError, callbackError });
		}
		
		public void ResignMatch(Match match, Profile profile, Action<List<Match>> callback = null, Action<MultiplayerCommandError, string> callbackError = null) 
		{ 
			_policyResignMatch.ResignMatch(auth, match, profile,
				new Action<List<Match>>[]{ HandleOnResignMatch, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnResignMatchError, callbackError });
		}

		public void ExpireMatch(Match match, Profile profile, Action<List<Match>> callback = null, Action<MultiplayerCommandError, string> callbackError = null) 
		{ 			
			_policyExpireMatch.ExpireMatch(auth, match, profile,
				new Action<List<Match>>[]{ HandleOnExpireMatch, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnExpireMatchError, callbackError });
		}

		public void CloseMatch(Match match, Profile profile, Action<List<Match>> callback = null, Action<MultiplayerCommandError, string> callbackError = null) 
		{ 			
			_policyCloseMatch.CloseMatch(auth, match, profile,
				new Action<List<Match>>[]{ HandleOnCloseMatch, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnCloseMatchError, callbackError });
		}

		/// <summary>
		/// closeMatch is forwarded to the policy unchanged; the cache's own handlers treat the
		/// result the same either way.
		/// </summary>
		public void CloseTurn(Match match, Profile profile, bool closeMatch = false, Action<List<Match>> callback = null, Action<MultiplayerCommandError, string> callbackError = null) 
		{ 			
			_policyCloseTurn.CloseTurn(auth, match, profile, closeMatch,
				new Action<List<Match>>[]{ HandleOnCloseTurn, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnCloseTurnError, callbackError });	
		}

		/// <summary>
		/// closeTurn and closeMatch are forwarded unchanged, and any combination of the two is
		/// accepted here.
		/// </summary>
		public void UpdateSlot(Match match, Profile profile, bool closeTurn = false, bool closeMatch = false, Action<List<Match>> callback = null, Action<MultiplayerCommandError, string> callbackError = null) 
		{ 			
			_policyUpdateSlot.UpdateSlot(auth, match, profile, closeTurn, closeMatch,
				new Action<List<Match>>[]{ HandleOnUpdateSlot, callback},
				new Action<MultiplayerCommandError, string>[]{ HandleOnUpdateSlotError, callbackError });
		}
		#endregion
		#region Command Callbacks
		/// <summary>
		/// Stores the results before raising, so subscribers to OnMatchesRetrieved can already find
		/// each match through GetMatchByServerId.
		/// </summary>
		private void HandleOnRetrieveMatches(List<Match> matches)
		{
			StoreInCache(matches);
			
			Utils.Raise<List<Match>>(OnMatchesRetrieved, matches);
		}

		/// <summary>
		/// Among the mutating commands, only creation writes its results into _matches; the join,
		/// resign, expire, close, close turn and update slot handlers raise events without touching
		/// the list.
		/// </summary>
		private void HandleOnCreateMatch(List<Match> matches)
		{
			StoreInCache(matches);
			
			Utils.Raise<List<Match>>(OnMatchCreated, matches);
			Utils.Raise<List<Match>>(OnMatchSynced, matches);
		}
		
		private void HandleOnJoinMatch(List<Match> matches)
		{
			Utils.Raise<List<Match>>(OnMatchJoined, matches);
			Utils.Raise<List<Match>>(OnMatchSynced, matches);
		}
		
		private void HandleOnResignMatch(List<Match> matches)
		{
			Utils.Raise<List<Match>>(OnMatchResigned, matches);
			Utils.Raise<List<Match>>(OnMatchSynced, matches);
		}

		private void HandleOnExpireMatch(List<Match> matches)
		{
			Utils.Raise<List<Match>>(OnMatchExpired, matches);
			Utils.Raise<List<Match>>(OnMatchSynced, matches);
		}

		private void HandleOnCloseMatch(List<Match> matches)
		{
			Utils.Raise<List<Match>>(OnMatchClosed, matches);
			Utils.Raise<List<Match>>(OnMatchSynced, matches);
		}

		private void HandleOnCloseTurn(List<Match> matches)
		{
			Utils.Raise<List<Match>>(OnTurnClosed, matches);
			Utils.Raise<List<Match>>(OnMatchSynced, matches);
		}
		
		private void HandleOnUpdateSlot(List<Match> matches)
		{
			Utils.Raise<List<Match>>(OnSlotUpdated, matches);
			Utils.Raise<List<Match>>(OnMatchSynced, matches);
		}
		
		/// <summary>
		/// Retrieval errors skip OnMatchSyncError, mirroring the success side, where retrieval does
		/// not raise OnMatchSynced.
		/// </summary>
		private void HandleOnRetrieveMatchesError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnMatchesRetrieveError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);
		}
		
		/// <summary>
		/// The order is specific event, then OnMatchSyncError, then OnError; the other mutating
		/// error handlers keep the same order.
		/// </summary>
		private void HandleOnCreateMatchError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnMatchCreateError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnMatchSyncError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);
		}
		
		private void HandleOnJoinMatchError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnMatchJoinError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnMatchSyncError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);
		}
		
		private void HandleOnResignMatchError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnMatchResignError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnMatchSyncError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);
		}
		
		private void HandleOnExpireMatchError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnMatchExpireError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnMatchSyncError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);
		}

		private void HandleOnCloseMatchError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnMatchCloseError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnMatchSyncError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);
		}

		private void HandleOnCloseTurnError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnTurnCloseError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnMatchSyncError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);
		}
		
		private void HandleOnUpdateSlotError(MultiplayerCommandError errType, string errMessage)
		{
			Utils.Raise<MultiplayerCommandError, string>(OnSlotUpdateError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnMatchSyncError, errType, errMessage);
			Utils.Raise<MultiplayerCommandError, string>(OnError, errType, errMessage);
		}
		#endregion
		
		/// <summary>
		/// Processes the batch in order, so if two incoming matches share a serverId, the later one
		/// ends up in the slot the earlier one took.
		/// </summary>
		private void StoreInCache(List<Match> matches)
		{
			for(int i=0;i<matches.Count;i++){
				StoreInCache(matches[i]);
			}
		}
		
		/// <summary>
		/// Replace or append by serverId: with the cache holding [A(s1), B(s2)], an incoming match
		/// with serverId s2 overwrites index 1, while one with s3 is appended at index 2. The
		/// lookup is a linear scan, so each store costs O(n).
		/// </summary>
		private void StoreInCache(Match match)
		{
			int index = GetMatchIndexByServerId(match.serverId);
			if(index > -1){
				_matches[index] = match;
			}else{
				_matches.Add(match);
			}
		}
		
		/// <summary>
		/// Yields null when no cached match has that serverId, because the -1 from the index lookup
		/// fails the range check in GetMatchByIndex.
		/// </summary>
		public Match GetMatchByServerId(string serverId)
		{
			return GetMatchByIndex(GetMatchIndexByServerId(serverId));
		}
		
		public Match GetMatchByIndex(int index)
		{
			// The bounds check turns -1, and any index at or past Count, into null rather than an
			// exception.
			return (index >= 0 && index < _matches.Count) ? _matches[index] : null;
		}
		
		private int GetMatchIndexByServerId(string serverId)
		{
			for(int i=0;i<_matches.Count;i++){
				// String == compares by value, ordinally, so a null serverId matches only a cached
				// match whose serverId is also null.
				if(_matches[i].serverId == serverId){
					return i;
				}
			}	
			
			return -1;
		}
		
		/// <summary>
		/// Same linear scan as GetMatchIndexByServerId, but on the numeric uid; returns the first
		/// hit or -1.
		/// </summary>
		private int GetMatchIndexByUid(ulong uid)
		{
			for(int i=0;i<_matches.Count;i++){
				if(_matches[i].uid == uid){
					return i;
				}
			}	
			
			return -1;
		}
		
		/// <summary>
		/// Equals the number of distinct serverIds held, since StoreInCache never adds a second
		/// entry for one.
		/// </summary>
		public int matchesCount { get { return _matches.Count; } }
	}
}

/*
 * Keeps a local view of a multiplayer match built from a cloned ServerMatch. The view holds lists
 * of profiles, invited players and turns, plus a reader over the match data bytes. Each Import
 * clones the server match and then refreshes the lists in this order: match data, profiles,
 * invites, turns. Entries whose ids are already known are updated in place, and new ids are
 * appended. The flag queries resolve a Player to its Profile through playerId. They then ask the
 * matching local turn, and when no turn matches, most of them fall back to profile state or return
 * false.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Multiplayer
{

	public class Match : LocalDeepObject<ServerMatch>
	{
		List<Profile> _profiles;
		List<Player> _invites;
		List<Turn> _turns;

		MatchData _matchData;

		/// <summary>
		/// Builds a new ServerMatch from the exported server forms of both profiles, and the base
		/// constructor then clones and decodes it.
		/// </summary>
		public Match (Profile owner, Profile adversary, int matchType = 0) :
			base (new ServerMatch (matchType, new ServerProfile[] { owner.Export (), adversary.Export () }))
		{}

		public Match (Profile owner, Player adversary, int matchType = 0) :
			base (new ServerMatch (matchType, new ServerProfile[]{ owner.Export () }, new ServerPlayer[]{ adversary.Export () }))
		{}

		public Match (ServerMatch serverMatch) : base (serverMatch) {}

		ServerMatch serverMatch { get { return serverObject; } set { serverObject = value; } }

		/// <summary>
		/// Called from the base constructor before the first import, so the lists exist when
		/// DecodeObject runs. MatchData is first built from the uncloned argument's data, and
		/// DecodeObject then repoints it at the clone's data.
		/// </summary>
		protected override void Init (ServerMatch serverMatch)
		{
			_turns = new List<Turn> ();
			_profiles = new List<Profile> ();
			_invites = new List<Player> ();

			_matchData = new MatchData(serverMatch.matchData);
		}

		public override void DecodeObject ()
		{
			// MatchData is shallow, so it keeps a reference into this Match's cloned server data
			// and rebuilds its reader on each decode.
			_matchData.Import(serverMatch.matchData);
			DecodeProfiles (serverMatch);
			DecodeInvites (serverMatch);
			DecodeTurns (serverMatch);
		}

		/// <summary>
		/// Turns are matched by server id. A turn already present is updated in place and keeps its
		/// list position. A new turn is appended. Turns no longer sent by the server are not
		/// removed.
		/// </summary>
		void DecodeTurns (ServerMatch serverMatch)
		{
			for (var i = 0; i < serverMatch.turnsCount; i++) {
				var serverTurn = serverMatch.GetTurnByIndex (i);
				var localTurn = GetTurnByTurnId (serverTurn.id);
				if (localTurn != null) {
					localTurn.Import (serverTurn);
				} else {
					_turns.Add (new Turn (serverTurn));
				}
			}
		}

		public Turn GetTurnByTurnId (string serverId)
		{
			for (var i = 0; i < _turns.Count; i++) {
				if (_turns [i].serverId == serverId)
					return _turns [i];
			}
			return null;
		}

		public Turn GetTurnByIndex (int index)
		{
			return index >= 0 && index < _turns.Count ? _turns [index] : null;
		}

		public int turnsCount {
			get { return _turns.Count; } 
		}

		/// <summary>
		/// Max keeps the index at 0 when there are no turns, and currentTurn then gets null from
		/// the range check in GetTurnByIndex.
		/// </summary>
		public int lastTurnIndex {
			get { return Mathf.Max (_turns.Count - 1, 0); }
		}

		public Turn currentTurn {
			get { return GetTurnByIndex (lastTurnIndex); }
		}

		void DecodeInvites (ServerMatch serverMatch)
		{
			// The invite list is emptied only when the server reports none. Otherwise invites are
			// merged by facebookId, and stale entries stay.
			if (serverMatch.inviteCount <= 0)
				_invites.Clear ();

			for (var i = 0; i < serverMatch.inviteCount; i++) {
				var serverPlayer = serverMatch.GetInviteByIndex (i);
				var localPlayer = GetInviteByFacebookId (serverPlayer.facebookId);
				if (localPlayer != null) {
					localPlayer.Import (serverPlayer);
				} else {
					_invites.Add (new Player (serverPlayer));
				}
			}
		}

		public Player GetInviteByFacebookId (string facebookId)
		{
			for (var i = 0; i < _invites.Count; i++) {
				if (_invites [i].facebookId == facebookId)
					return _invites [i];
			}
			return null;
		}

		public Player GetInviteByIndex (int index)
		{
			return index >= 0 && index < _invites.Count ? _invites [index] : null;
		}

		public int invitesCount {
			get { return _invites.Count; }
		}

		/// <summary>
		/// Profiles are merged by server id like turns: existing ones are re-imported and new ones
		/// are appended, so list order follows first appearance.
		/// </summary>
		void DecodeProfiles (ServerMatch serverMatch)
		{
			for (var i = 0; i < serverMatch.joinCount; i++) {
				var serverProfile = serverMatch.GetJoinByIndex (i);
				var localProfile = GetProfileByServerId (serverProfile.id);
				if (localProfile != null) {
					localProfile.Import (serverProfile);
				} else {
					_profiles.Add (new Profile (serverProfile));
				}
			}
		}

		public Profile GetProfileByServerId (string serverId)
		{
			for (var i = 0; i < _profiles.Count; i++) {
				if (_profiles [i].serverId == serverId)
					return _profiles [i];
			}
			return null;
		}

		public Profile GetProfileByPlayerId (string serverPlayerId)
		{
			for (var i = 0; i < _profiles.Count; i++) {
				if (_profiles [i].playerId == serverPlayerId)
					return _profiles [i];
			}
			return null;
		}

		public Profile GetProfileByFacebookId (string facebookId)
		{
			for (var i = 0; i < _profiles.Count; i++) {
				if (_profiles [i].facebookId == facebookId)
					return _profiles [i];
			}
			return null;
		}

		public Profile GetProfileByIndex (int index)
		{
			return index >= 0 && index < _profiles.Count ? _profiles [index] : null;
		}

		/// <summary>
		/// Compares the hash code of each profile's serverId string with the given int. Every
		/// profile whose hash differs is returned, so the caller must pass a serverId hash code.
		/// </summary>
		public List<Profile> GetOpponentsProfiles (int playerServerId)
		{
			var _opponentProfiles = new List<Profile> ();
			for (var i = 0; i < _profiles.Count; i++) {
				if (_profiles [i].serverId.GetHashCode () != playerServerId)
					_opponentProfiles.Add (_profiles [i]);
			}
			return _opponentProfiles;
		}

		public int profilesCount {
			get { return _profiles.Count; }
		}

	// Flags for current turn

		public bool IsJoinedBy (Profile profile)
		{
			return IsJoinedBy(currentTurn, profile);
		}

		public bool IsJoinedBy (Player player)
		{
			return IsJoinedBy (currentTurn, player);
		}

		public bool IsJoinedBy (Turn turn, Player player)
		{
			// A player with no matching profile gives null, which the profile overload below turns
			// into false.
			return IsJoinedBy (turn, GetProfileByPlayerId (player.serverId));
		}

		/// <summary>
		/// If the turn is missing or unknown locally, the answer comes from the stored profile's
		/// freezed flag. A profile that is null or not compliant gives false.
		/// </summary>
		public bool IsJoinedBy (Turn turn, Profile profile)
		{
			if (profile != null && profile.serverCompliant) {
				var localProfile = GetProfileByServerId (profile.serverId);
				var localTurn = turn != null ? GetTurnByTurnId (turn.serverId) : null;
				var defaultValue = localProfile != null ? localProfile.freezed : false;
				return localTurn != null ? localTurn.IsJoinedBy (profile) : defaultValue;
			} else {
				return false;
			}
		}

		public bool IsResignedBy (Profile profile)
		{
			return IsResignedBy (currentTurn, profile);
		}

		public bool IsResignedBy (Player player)
		{
			return IsResignedBy (currentTurn, player);
		}

		public bool IsResignedBy (Turn turn, Player player)
		{
			return IsResignedBy (turn, GetProfileByPlayerId (player.serverId));
		}

		/// <summary>
		/// Without a matching local turn, the answer falls back to whether the stored profile's
		/// status is RESIGNED.
		/// </summary>
		public bool IsResignedBy (Turn turn, Profile profile)
		{
			if (profile != null && profile.serverCompliant) {
				var localProfile = GetProfileByServerId (profile.serverId);
				var localTurn = turn != null ? GetTurnByTurnId (turn.serverId) : null;
				var defaultValue = localProfile != null ? (localProfile.status == ServerProfileStatus.RESIGNED) : false;
				return localTurn != null ? localTurn.IsResignedBy (profile) : defaultValue;
			} else {
				return false;
			}
		}

		public bool IsPlayedBy (Profile profile)
		{
			return IsPlayedBy (currentTurn, profile);
		}

		public bool IsPlayedBy (Player player)
		{
			return IsPlayedBy (currentTurn, GetProfileByPlayerId (player.serverId));
		}

		public bool IsPlayedBy (Turn turn, Player player)
		{
			return IsPlayedBy(turn, GetProfileByPlayerId(player.serverId));
		}

		public bool IsPlayedBy (Turn turn, Profile profile)
		{
			if (profile != null && profile.serverCompliant) {
				var localProfile = GetProfileByServerId (profile.serverId);
				var localTurn = turn != null ? GetTurnByTurnId (turn.serverId) : null;
				// Both the turn and the profile must be found locally, and the local profile, not
				// the argument, is passed to the turn.
				return (localTurn != null && localProfile != null) ? localTurn.IsPlayedBy (localProfile) : false;
			} else {
				return false;
			}
		}

		public bool IsLastPlayer (Profile profile)
		{
			return IsLastPlayer (currentTurn, profile);
		}

		public bool IsLastPlayer (Player player)
		{
			return IsLastPlayer (currentTurn, GetProfileByPlayerId (player.serverId));
		}

		public bool IsLastPlayer (Turn turn, Player player)
		{
			return IsLastPlayer (turn, GetProfileByPlayerId (player.serverId));
		}

		/// <summary>
		/// This overload also requires a non-null turn. After confirming a local turn with the same
		/// id exists, it asks the passed turn.
		/// </summary>
		public bool IsLastPlayer (Turn turn, Profile profile)
		{
			if (turn != null && profile != null && profile.serverCompliant) {
				var localProfile = GetProfileByServerId (profile.serverId);
				var localTurn = GetTurnByTurnId (turn.serverId);
				return (localTurn != null && localProfile != null) ? turn.IsLastPlayer (localProfile) : false;
			} else {
				return false;
			}
		}

		public bool ForfaitWinBy (Player player)
		{
			return ForfaitWinBy (GetProfileByPlayerId (player.serverId));
		}

		public bool ForfaitWinBy (Profile profile)
		{
			// Only a match in the ACTIVE or RUNNING state with at least one turn can report a
			// forfeit win. The same gate applies to IsPlayable and IsCloseable.
			return (status == ServerMatchStatus.ACTIVE || status == ServerMatchStatus.RUNNING) && currentTurn != null && currentTurn.ForfaitWinBy (profile);
		}

		public bool IsPlayable ()
		{
			return (status == ServerMatchStatus.ACTIVE || status == ServerMatchStatus.RUNNING) && currentTurn != null && currentTurn.IsPlayable ();
		}

		public bool IsCloseable ()
		{
			return (status == ServerMatchStatus.ACTIVE || status == ServerMatchStatus.RUNNING) && currentTurn != null && currentTurn.IsCloseable ();
		}

		public bool IsInvited (Player player)
		{
			return GetInviteByFacebookId (player.facebookId) != null;
		}

	// Data

		public string ownerProfileId {
			get { return serverMatch.ownerProfileId; }
		}

		public ServerMatchStatus status {
			get { return serverMatch.status; }
		}

		public string creationDate {
			get { return serverMatch.created; }
		}

		public string lastUpdatedDate {
			get { return serverMatch.updated; }
		}

		public int type {
			get { return serverMatch.type; }
			// Writes to the cloned server match, so the change reaches a ServerMatch only through
			// Export.
			set { serverMatch.type = value; }
		}

		/// <summary>
		/// Writes through this reader go into the buffer of this Match's cloned data, and they are
		/// carried out by the next Export.
		/// </summary>
		public MatchDataBufferReader data {
			get { return _matchData.buffer; }
		}
	}

	/// <summary>
	/// A shallow wrapper, because the owning Match has already cloned the data it passes in.
	/// </summary>
	public class MatchData : LocalShallowObject<ServerBaseData>
	{
		MatchDataBufferReader _bufferReader;

		public MatchData (ServerBaseData serverBaseData) : base (serverBaseData)	{}

		public override void DecodeObject ()
		{
			// A new v1 reader is created on every decode, whatever version byte the buffer
			// carries.
			_bufferReader = new MatchDataBufferReader_v1 (serverObject.buffer);
		}

		public MatchDataBufferReader buffer {
			get { return _bufferReader; }
		}
	}

}

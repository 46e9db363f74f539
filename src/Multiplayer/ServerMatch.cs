/*
 * Holds the server's view of one match. It can be built three ways: from join and invite arrays
 * (no id, WAITING status, owner taken from the first join), from every field given explicitly, or
 * as a copy of another match. Every constructor leaves created, updated and matchData set, filling
 * blanks with the local time or a fresh ServerBaseData. Readers get the lists as fresh arrays or
 * by index, with null for a bad index, and DeepClone goes through the copy constructor.
 */
using System.Collections.Generic;

namespace Multiplayer
{
	/// <summary>
	/// A match as the server sees it: its type and status, the joined profiles, the invited
	/// players, the turns in server order and a data blob.
	/// </summary>
	public class ServerMatch : ServerObject<ServerMatch>
	{
		#region Fields

		private int					_type;
		private ServerMatchStatus	_status;
		private List<ServerProfile>	_joinList;
		private List<ServerPlayer>	_inviteList;
		private List<ServerTurn>	_turns;
		private ServerBaseData		_matchData;
		private string				_ownerProfileId;
		private string				_created;
		private string				_updated;

		#endregion

		#region Constructors

		/// <summary>
		/// No invites: an empty ServerPlayer array is passed on.
		/// </summary>
		public ServerMatch(int matchType, ServerProfile[] joinList)
		: this(matchType, joinList, new ServerPlayer[0])
		{
		}

		/// <summary>
		/// A match built on the client: no id yet, WAITING, no turns, owned by the first joined
		/// profile.
		/// </summary>
		public ServerMatch(int matchType, ServerProfile[] joinList, ServerPlayer[] inviteList)
		: this(INVALID_ID, matchType, ServerMatchStatus.WAITING, new List<ServerProfile>(joinList), new List<ServerPlayer>(inviteList), new List<ServerTurn>(), null,
		       joinList.Length > 0 ? joinList[0].id : string.Empty, string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// The three lists are stored as given, not copied, so the caller's later changes to them
		/// show up in this match.
		/// </summary>
		public ServerMatch(string matchId, int matchType, ServerMatchStatus status, List<ServerProfile> joinList, List<ServerPlayer> inviteList, List<ServerTurn> turns, ServerBaseData matchData, string ownerProfileId, string created, string updated)
		: base(matchId)
		{
			_type = matchType;
			_status = status;
			_joinList = joinList;
			_inviteList = inviteList;
			_turns = turns;
			_ownerProfileId = ownerProfileId;

			// A null or empty timestamp is replaced by the current local time in yyyy-MM-dd
			// HH:mm:ss form. Any other string is kept unchecked.
			_created = !string.IsNullOrEmpty(created) ? created : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			_updated = !string.IsNullOrEmpty(updated) ? updated : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

			// A given matchData is wrapped in a new ServerBaseData built from it, so the match
			// never holds the caller's instance. Null gets a new ServerBaseData(1, 32).
			_matchData = matchData != null ? new ServerBaseData(matchData) : new ServerBaseData(1, 32);
		}

		/// <summary>
		/// Profiles, invites and turns are deep-copied, so the clone shares nothing with the source.
		/// </summary>
		public ServerMatch(ServerMatch other)
		: base(other.id)
		{
			_type = other.type;
			_status = other.status;
			_ownerProfileId = other.ownerProfileId;
			_created = other.created;
			_updated = other.updated;
			_matchData = new ServerBaseData(other.matchData);

			_joinList = new List<ServerProfile>();
			for(int i=0; i<other.joinCount; ++i)
				_joinList.Add(new ServerProfile(other.GetJoinByIndex(i)));

			_inviteList = new List<ServerPlayer>();
			for(int i=0; i<other.inviteCount; ++i)
				_inviteList.Add(new ServerPlayer(other.GetInviteByIndex(i)));

			_turns = new List<ServerTurn>();
			for(int i=0; i<other.turnsCount; ++i)
				_turns.Add(new ServerTurn(other.GetTurnByIndex(i)));
		}

		#endregion

		#region ServerObject implementation

		public override bool compliant
		{
			// The array-based constructors set INVALID_ID, so such a match is not compliant. Null
			// and empty ids also give false.
			get { return !string.IsNullOrEmpty(id) && id != INVALID_ID; }
		}

		#endregion

		/// <summary>
		/// type can be changed after construction, while status, owner and timestamps cannot.
		/// </summary>
		public int type
		{
			set { _type = value; }
			get { return _type; }
		}

		public ServerMatchStatus status
		{
			get { return _status; }
		}

		public string ownerProfileId
		{
			get { return _ownerProfileId; }
		}

		public string created
		{
			get { return _created; }
		}

		public string updated
		{
			get { return _updated; }
		}

		public ServerBaseData matchData
		{
			get { return _matchData; }
		}

		public ServerProfile[] joinList
		{
			// Returns a new array on each call. Changing the array leaves the match alone, but its
			// elements are the same ServerProfile objects the match holds.
			get { return _joinList.ToArray(); }
		}

		public int joinCount
		{
			get { return _joinList.Count; }
		}

		public ServerProfile GetJoinByIndex(int index)
		{
			// An out-of-range index returns null instead of throwing. With two joins, index 2 or
			// -1 gives null.
			return index >= 0 && index < _joinList.Count ? _joinList[index] : null;
		}

		public ServerPlayer[] inviteList
		{
			get { return _inviteList.ToArray(); }
		}

		public int inviteCount
		{
			get { return _inviteList.Count; }
		}

		public ServerPlayer GetInviteByIndex(int index)
		{
			return index >= 0 && index < _inviteList.Count ? _inviteList[index] : null;
		}

		public int turnsCount
		{
			get { return _turns.Count; }
		}

		public ServerTurn GetTurnByIndex(int index)
		{
			return index >= 0 && index < _turns.Count ? _turns[index] : null;
		}

		#region ObjectDeepCloneable implementation

		public override ServerMatch DeepClone ()
		{
			return new ServerMatch(this);
		}

		#endregion
	}
}

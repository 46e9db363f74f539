/*
 * Defines the server-side records for a profile, a generic data blob, a slot and a turn, all built
 * on ServerObject. A ServerTurn holds ServerSlot entries, each slot carries its own
 * ServerBaseData, and a ServerProfile carries one ServerBaseData as well. Every type has a copy
 * constructor that DeepClone calls. These copy the nested data blob and slots into new instances,
 * not just the outer object. Timestamps are kept as formatted strings, and when none is given they
 * are stamped with the local time at construction.
 */
using UnityEngine;
using System.Collections;

namespace Multiplayer
{
	public class ServerProfile : ServerObject<ServerProfile>
	{
		#region Fields

		/// <summary>
		/// INVALID_PLAYER_ID and INVALID_PROFILE_ID hold the same text, so code comparing against
		/// either one matches the same value.
		/// </summary>
		public const string INVALID_PLAYER_ID = "invalid-id";
		public const string INVALID_PROFILE_ID = "invalid-id";

		private string				_playerId;
		private ServerProfileStatus	_status;
		private ServerBaseData		_profileData;

		/// <summary>
		/// _level is not set by the full constructor, so it starts at 0 unless the level setter or
		/// the copy constructor sets it.
		/// </summary>
		private int		_level;
		private string	_facebookId;
		private string	_facebookName;
		private string	_facebookPicUrl;

		private bool	_freezed;
		private string	_created;
		private string	_updated;

		#endregion

		#region Constructors

		/// <summary>
		/// This constructor and the two below it pass INVALID_PROFILE_ID as the base id, so the
		/// resulting profile reports compliant as false until it is built with a real profile id.
		/// </summary>
		public ServerProfile(ServerPlayer serverPlayer)
		: this(serverPlayer.id, INVALID_PROFILE_ID, ServerProfileStatus.ACTIVE, null, serverPlayer.facebookId, serverPlayer.facebookName, serverPlayer.facebookPicUrl, false, string.Empty, string.Empty)
		{
		}

		public ServerProfile(string playerId)
		: this(playerId, INVALID_PROFILE_ID, ServerProfileStatus.ACTIVE, null, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty)
		{
		}

		public ServerProfile(string playerId, string facebookId, string facebookName, string facebookPicUrl)
		: this(playerId, INVALID_PROFILE_ID, ServerProfileStatus.ACTIVE, null, facebookId, facebookName, facebookPicUrl, false, string.Empty, string.Empty)
		{
		}

		public ServerProfile(string playerId, string profileId, ServerProfileStatus status, ServerBaseData profileData, string facebookId, string facebookName, string facebookPicUrl, bool freezed, string created, string updated)
		:base(profileId)
		{
			_playerId = playerId;
			_status = status;

			_facebookId = facebookId;
			_facebookName = facebookName;
			_facebookPicUrl = facebookPicUrl;

			_freezed = freezed;
			// A null or empty created or updated value is replaced with the current local time in
			// "yyyy-MM-dd HH:mm:ss" form, so both fields are never empty after construction.
			_created = !string.IsNullOrEmpty(created) ? created : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			_updated = !string.IsNullOrEmpty(updated) ? updated : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

			// Given data is copied through the ServerBaseData copy constructor. Without it, a
			// fresh blob is made with version 1 and a 32-byte buffer.
			_profileData = profileData != null ? new ServerBaseData(profileData) : new ServerBaseData(1, 32);
		}

		/// <summary>
		/// Copies every field, including _level, and builds a new ServerBaseData from the other
		/// profile's data, so the clone does not share the data object with the original.
		/// </summary>
		public ServerProfile(ServerProfile other)
		: base(other.id)
		{
			_playerId = other.playerId;
			
			_level = other.level;
			_status = other.status;

			_facebookId = other.facebookId;
			_facebookName = other.facebookName;
			_facebookPicUrl = other.facebookPicUrl;

			_freezed = other.freezed;
			_created = other.created;
			_updated = other.updated;

			_profileData = new ServerBaseData(other.profileData);
		}

		#endregion

		#region ServerObject implementation

		public override bool compliant
		{
			// Compliance depends only on the id passed to the base constructor, which the
			// convenience constructors set to INVALID_PROFILE_ID.
			get { return id != INVALID_PROFILE_ID; }
		}

		#endregion

		public string	playerId
		{
			get { return _playerId; }
		}

		public ServerProfileStatus status
		{
			set { _status = value; }
			get { return _status; }
		}

		public string facebookId
		{
			get { return _facebookId; }
		}
		
		public string facebookName
		{
			get { return _facebookName; }
		}
		
		public string facebookPicUrl
		{
			get { return _facebookPicUrl; }
		}

		public bool freezed
		{
			get { return _freezed; }
		}

		public int level
		{
			set { _level = value; }
			get { return _level; }
		}

		public string created
		{
			get { return _created; }
		}

		public string updated
		{
			get { return _updated; }
		}

		public ServerBaseData profileData
		{
			get { return _profileData; }
		}

		#region ObjectDeepCloneable implementation

		public override ServerProfile DeepClone ()
		{
			return new ServerProfile(this);
		}

		#endregion


	}

	public class ServerBaseData : ServerObject<ServerBaseData>
	{
		#region Fields
		/// <summary>
		/// Every ServerBaseData built with a version uses this same id, so the id does not tell
		/// blobs apart.
		/// </summary>
		public const string FIXED_DATA_ID = "data-id";
		
		private int		_version;
		private int		_type;
		private DataBuffer	_buffer;
		/// <summary>
		/// Named fields are kept alongside the byte buffer, and SetField and GetField read and
		/// write them by key.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, object> _fields = new System.Collections.Generic.Dictionary<string, object>();
		#endregion

		#region Constructors

		public ServerBaseData()
		:base(FIXED_DATA_ID)
		{

		}

		/// <summary>
		/// Allocates a zero-filled byte array of the given size. For example, size 16 gives 16 zero
		/// bytes wrapped in a DataBuffer.
		/// </summary>
		public ServerBaseData(int version, int size)
		: this(version, new byte[size])
		{
			
		}

		public ServerBaseData(int version, byte[] data)
		:base(FIXED_DATA_ID)
		{
			_version = version;
			_buffer = new DataBuffer(data);
		}

		/// <summary>
		/// The new dictionary copies the key/value pairs, but the object values are references. A
		/// mutable value stored with SetField is therefore shared between the original and the
		/// copy.
		/// </summary>
		public ServerBaseData(ServerBaseData other)
		{
			_version = other.version;
			_buffer = new DataBuffer(other.buffer);
			_fields = new System.Collections.Generic.Dictionary<string, object>((System.Collections.Generic.IDictionary<string, object>)other.fields);
		}

		#endregion

		public int version
		{
			set { _version = value; }
			get { return _version; }
		}

		public DataBuffer buffer
		{
			set { _buffer = value; }
			get { return _buffer; }
		}

		public System.Collections.Generic.Dictionary<string, object> fields
		{
			get { return _fields; }
		}

		#region ServerObject implementation

		public override bool compliant {
			get {
				return true;
			}
		}

		/// <summary>
		/// Adds the key if it is absent and overwrites it if present, so a repeated key keeps only
		/// the last value. A null key throws ArgumentNullException from the dictionary.
		/// </summary>
		public void SetField(string key, object value)
		{
			if(!_fields.ContainsKey(key))
				_fields.Add(key, value);
			else
				_fields[key] = value;
		}

		/// <summary>
		/// Returns defaultValue when the key is absent, including when a stored value is itself
		/// null but present, in which case null is returned.
		/// </summary>
		public object GetField(string key, object defaultValue)
		{
			return _fields.ContainsKey(key) ? _fields[key] : defaultValue;
		}

		#endregion

		#region ObjectDeepCloneable implementation

		public override ServerBaseData DeepClone ()
		{
			return new ServerBaseData( this );
		}

		#endregion
	}

	public class ServerSlot : ServerObject<ServerSlot>
	{
		#region Fields

		private string				_profileId;
		private ServerSlotStatus	_status;
		private ServerBaseData		_slotData;
		private string				_created;
		private string				_updated;

		#endregion

		#region Constructors

		public ServerSlot(string profileId, ServerSlotStatus status)
		: this(profileId, status, null)
		{
		}

		public ServerSlot(string profileId, ServerSlotStatus status, ServerBaseData slotData)
		: this(profileId, status, slotData, string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// The profile id doubles as the slot's base id, so a slot's id and its profileId are the
		/// same string.
		/// </summary>
		public ServerSlot(string profileId, ServerSlotStatus status, ServerBaseData slotData, string created, string updated)
		:base(profileId)
		{
			_profileId	= profileId;
			_status		= status;

			_created	= !string.IsNullOrEmpty(created) ? created : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			_updated	= !string.IsNullOrEmpty(updated) ? updated : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

			// A slot without data gets version 1 and a 16-byte buffer, half the size of a
			// profile's default blob.
			_slotData	= slotData != null ? new ServerBaseData(slotData) : new ServerBaseData(1, 16);
		}

		public ServerSlot(ServerSlot other)
		: base(other.id)
		{
			_profileId	= other.profileId;
			_status		= other.status;
			_created	= other.created;
			_updated	= other.updated;

			_slotData	= new ServerBaseData(other.slotData);
		}

		#endregion

		#region ServerObject implementation

		public override bool compliant
		{
			get { return true; }
		}

		#endregion

		public string profileId
		{
			get { return _profileId; }
		}

		public ServerSlotStatus status
		{
			get { return _status; }
		}

		public ServerBaseData slotData
		{
			get { return _slotData; }
		}

		public string created
		{
			get { return _created; }
		}
		
		public string updated
		{
			get { return _updated; }
		}

		#region ObjectDeepCloneable implementation

		public override ServerSlot DeepClone ()
		{
			return new ServerSlot(this);
		}

		#endregion
	}

	public class ServerTurn : ServerObject<ServerTurn>
	{
		#region Fields

		private ServerTurnStatus    _status;
		private ServerSlot[]        _slots;
		private string				_created;
		private string				_updated;

		#endregion

		#region Constructors

		public ServerTurn(string turnId, ServerTurnStatus status, ServerSlot[] slots)
		:this(turnId, status, slots, string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// The array is stored by reference, not copied, so later changes to the caller's array
		/// show through this turn. A null array makes slotsCount and the slot lookups throw
		/// NullReferenceException.
		/// </summary>
		public ServerTurn(string turnId, ServerTurnStatus status, ServerSlot[] slots, string created, string updated)
		:base(turnId)
		{
			_slots = slots;
			_status = status;
			_created	= !string.IsNullOrEmpty(created) ? created : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			_updated	= !string.IsNullOrEmpty(updated) ? updated : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		public ServerTurn(ServerTurn other)
		:base(other.id)
		{
			_status = other.status;


			// The array is sized from the source, then each slot is rebuilt with the ServerSlot
			// copy constructor, so the clone shares no slot objects with the original.
			_slots = new ServerSlot[other.slotsCount];
			_created    = other.created;
			_updated    = other.updated;

			for(int i=0; i<other.slotsCount; ++i)
				_slots[i] = new ServerSlot(other.GetSlotByIndex(i));
		}

		#endregion

		#region ServerObject implementation

		public override bool compliant
		{
			get { return true; }
		}

		#endregion

		public ServerTurnStatus status
		{
			get { return _status; }
		}

		public string created
		{
			get { return _created; }
		}

		public string updated
		{
			get { return _updated; }
		}

		public int slotsCount
		{
			get { return _slots.Length; }
		}

		public int GetSlotsCountByStatus(ServerSlotStatus status)
		{
			int found = 0;
			for(int i=0; i<_slots.Length; ++i)
			{
				if(_slots[i].status == status)
					++found;
			}

			return found;
		}

		/// <summary>
		/// The caller's list is cleared first and then filled in array order, so it can be reused
		/// across calls. The return value equals the list's new Count.
		/// </summary>
		public int GetSlotsByStatus(ServerSlotStatus status, ref System.Collections.Generic.List<ServerSlot> slots)
		{
			slots.Clear();
			for(int i=0; i<_slots.Length; ++i)
			{
				if(_slots[i].status == status)
					slots.Add(_slots[i]);
			}

			return slots.Count;
		}

		public ServerSlot GetSlotByIndex(int index)
		{
			// An index at or past the end yields null. A negative index reaches the array access
			// and throws IndexOutOfRangeException.
			return index < _slots.Length ? _slots[index] : null;
		}

		public ServerSlot GetSlotByProfile(ServerProfile profile)
		{
			// Matches on the profile's id, not its playerId.
			return GetSlotByProfileId( profile.id );
		}


		/// <summary>
		/// Uses ordinal string equality and returns the first slot in array order whose profileId
		/// matches, or null if none does.
		/// </summary>
		public ServerSlot GetSlotByProfileId(string profileId)
		{
			for(int i=0; i<_slots.Length; ++i)
			{
				if(_slots[i].profileId == profileId)
					return _slots[i];
			}

			return null;
		}

		public bool ProfileSlotExists(ServerProfile profile)
		{
			return ProfileSlotExists( profile.id );
		}

		public bool ProfileSlotExists(string profileId)
		{
			return GetSlotByProfileId( profileId ) != null;
		}

		#region ObjectDeepCloneable implementation

		public override ServerTurn DeepClone ()
		{
			return new ServerTurn(this);
		}

		#endregion
	}
}

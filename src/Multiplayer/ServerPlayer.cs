/*
 * Holds a player's server id, Facebook id, name and picture URL, plus created and updated stamps.
 * The short constructor passes empty stamps, which the full one replaces with the current local
 * time. The copy constructor chains through the full one with the source's values, so
 * already-filled stamps carry over. The Facebook fields can be set later, while the id and the
 * stamps are fixed at construction.
 */
namespace Multiplayer
{
	/// <summary>
	/// A player as the server sees it: the server id and the Facebook identity.
	/// </summary>
	public class ServerPlayer : ServerObject<ServerPlayer>
	{
		#region Fields

		private string	_facebookId;
		private string	_facebookName;
		private string	_facebookPicUrl;
		private string	_created;
		private string	_updated;

		#endregion

		#region Constructors

		/// <summary>
		/// Both stamps end up as the local time at construction, through the full constructor's
		/// empty-string check.
		/// </summary>
		public ServerPlayer(string playerId, string facebookId, string facebookName, string facebookPicUrl)
		: this(playerId, facebookId, facebookName, facebookPicUrl, string.Empty, string.Empty)
		{
		}

		public ServerPlayer(string playerId, string facebookId, string facebookName, string facebookPicUrl, string created, string updated)
		: base(playerId)
		{
			_facebookId = facebookId;
			_facebookName = facebookName;
			_facebookPicUrl = facebookPicUrl;

			// A null or empty value takes DateTime.Now in yyyy-MM-dd HH:mm:ss form. Any other
			// string is stored unchecked.
			_created = !string.IsNullOrEmpty(created) ? created : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			_updated = !string.IsNullOrEmpty(updated) ? updated : System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		public ServerPlayer(ServerPlayer other)
		: this(other.id, other.facebookId, other.facebookName, other.facebookPicUrl, other.created, other.updated)
		{
		}

		#endregion

		#region ServerObject implementation

		/// <summary>
		/// A player is compliant once the server has given it an id.
		/// </summary>
		public override bool compliant
		{
			// Null, empty and INVALID_ID all give false, the same rule ServerMatch applies.
			get { return !string.IsNullOrEmpty(id) && id != INVALID_ID; }
		}

		#endregion

		public string facebookId
		{
			set { _facebookId = value; }
			get { return _facebookId; }
		}

		public string facebookName
		{
			set { _facebookName = value; }
			get { return _facebookName; }
		}

		public string facebookPicUrl
		{
			set { _facebookPicUrl = value; }
			get { return _facebookPicUrl; }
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

		public override ServerPlayer DeepClone ()
		{
			return new ServerPlayer(this);
		}

		#endregion
	}
}

/*
 * Wraps a ServerProfile and pairs it with a ProfileData built from its profileData field. level is
 * read and written on the server object directly, while name goes through ProfileData.
 * DecodeObject refreshes ProfileData from the server object, and EncodeObject stamps the buffer
 * version onto the buffer reader.
 */
namespace Multiplayer
{
	public class Profile : LocalDeepObject<ServerProfile> 
	{
		private ProfileData _profileData;
		/// <summary>
		/// Set to 1 by the constructor and not changed elsewhere here; EncodeObject copies it into
		/// the buffer reader.
		/// </summary>
		private byte _bufferVersion;
		
		public Profile() : this(new ServerProfile("invalid-id"))
		{
			
		}
		
		/// <summary>
		/// Copies the player's three facebook* values into a new server profile that carries a
		/// fixed id string.
		/// </summary>
		public Profile(Player player) : this(new ServerProfile("invalid-id", player.facebookId, player.facebookName, player.facebookPicUrl))
		{
			
		}
		
		public Profile(ServerProfile serverProfile) : base(serverProfile)
		{
			_bufferVersion = 1;
		}
		
		private ServerProfile serverProfile { get { return serverObject; } set { serverObject = value; } }

		/// <summary>
		/// Builds _profileData, which DecodeObject, EncodeObject, data and name all dereference, so
		/// this must run before any of them.
		/// </summary>
		protected override void Init(ServerProfile serverProfile)
		{
			_profileData = new ProfileData(serverProfile.profileData);
		}

		public override void DecodeObject()
		{
			_profileData.Import(serverProfile.profileData);
		}

		public override void EncodeObject ()
		{
			_profileData.buffer.bufferVersion = _bufferVersion;
		}
		
		#region Getters & Setters

		#region Getters
		public ServerProfileStatus status { get { return serverProfile.status; } }
		public bool freezed { get { return serverProfile.freezed; } }
		public string playerId { get { return serverProfile.playerId; } }
		public string facebookId { get { return serverProfile.facebookId; } }
		public string facebookName { get { return serverProfile.facebookName; }}
		public string facebookPicUrl { get { return serverProfile.facebookPicUrl; }}
		public string creationDate { get { return serverProfile.created; } }
		public string lastUpdatedDate { get { return serverProfile.updated; } }
		public ProfileDataBufferReader data { get { return _profileData.buffer; } }
		#endregion

		#region Setter & Getters
		public int level
		{ 
			get { return serverProfile.level;  }
			set { serverProfile.level = value; }
		}

		public string name
		{
			get { return _profileData.name; }
			set { _profileData.name = value; }
		}
		#endregion

		#endregion
	}
}

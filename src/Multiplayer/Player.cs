/*
 * Wraps a ServerPlayer so that its three facebook* fields read and write straight through to the
 * server object, with compliant exposed read-only.
 */
namespace Multiplayer
{
	public class Player : LocalDeepObject<ServerPlayer> 
	{
		/// <summary>
		/// Builds a new Player from the server object that the other player's Export returns.
		/// </summary>
		public Player(Player player) : this(player.Export()) { }
		/// <summary>
		/// Gives the new server object a fixed id string together with the three supplied values.
		/// </summary>
		public Player(string facebookId, string facebookName, string facebookPicUrl) : base(new ServerPlayer("invalid-server-object-id", facebookId, facebookName, facebookPicUrl))
		{

		}

		public Player(ServerPlayer serverPlayer) : base(serverPlayer)
		{

		}

		private ServerPlayer serverPlayer { get { return serverObject; } set { serverObject = value; } }

		#region Getters & Setters
		public string facebookId
		{
			get { return serverPlayer.facebookId; }
			set { serverPlayer.facebookId = value; }
		}
		
		public string facebookName
		{
			get { return serverPlayer.facebookName; }
			set { serverPlayer.facebookName = value; }
		}
		
		public string facebookPicUrl
		{
			get { return serverPlayer.facebookPicUrl; }
			set { serverPlayer.facebookPicUrl = value; }
		}

		public bool compliant
		{
			get { return serverPlayer.compliant; }
		}
		#endregion
	}
}

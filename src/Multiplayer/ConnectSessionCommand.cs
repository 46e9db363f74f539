using System;

namespace Multiplayer
{
	/// <summary>
	/// This class creates a single request to the server in order to open
	/// a new session for a certain user (actually using and unique ID)
	/// so the server can create a profile on its database, and later
	/// supply the info for the socket connections of the Multiplayer
	/// client.
	/// 
	/// This is a multiplayer command so it has view onto errors and success
	/// calls.
	/// </summary>
	public class ConnectSessionCommand : MultiplayerCommand
	{
		#region public variables

		/// <summary>
		/// Static, raised for every successful session connect. Dispose does not clear it, so
		/// handlers stay attached until they remove themselves.
		/// </summary>
		public static event Action<Player, SessionAuth> OnConnectSessionBroadcast;
		public event System.Action<ConnectSessionCommand> OnCommandComplete;
		public event Action<Player, SessionAuth> OnConnectSession;
		public event Action<SessionAuth> OnAuthRetrieved;
		public event Action<Player> OnPlayerRetrieved;

		#region Public consts

		public const string PublicID = "ConnectSessionCommand";

		#endregion
		#endregion public variables


		#region private variables
		private SessionAuth _auth;
		private Player _player;
		
		#endregion private variables


		#region Constructors

		public ConnectSessionCommand(Player player, SessionAuth auth) : base(PublicID)
		{
			_auth = auth;
			_player = player;
		}

		#endregion
		#region Public methods
		
		static public ConnectSessionCommand Create(Player player, SessionAuth auth)
		{
			return new ConnectSessionCommand(player, auth);
		}
		
		static public void Execute(Player player, SessionAuth auth)
		{
			ConnectSessionCommand.Create(player, auth).Execute ();
		}
		
		#endregion Public methods

		#region implementation MultiplayerCommand

		protected override ConverterError OnProtocolEncoding ()
		{
			// Writes into the transport's request data; the return value decides whether the
			// request is sent at all.
			return Multiplayer.Converters.HTTPJSON.SessionAuthConverter.Encode (_player, _auth, ref this.transport.protocolData);
		}

		protected override ConverterError OnProtocolDecoding ()
		{
			// Overwrites _player and _auth with the values decoded from the server response.
			return Multiplayer.Converters.HTTPJSON.SessionAuthConverter.Decode (baseJson, ref _player, ref _auth);
		}

		protected override void OnCommunicationComplete ()
		{
			// We did our job of decoding the player and session auth in the server correctly, so trigger all events. 
			if (decodingError == ConverterError.NoError)
			{
				// The broadcast and per-command events receive the decoded player and auth, not
				// the objects passed to the constructor.
				RaiseEvent<Player, SessionAuth>(OnConnectSessionBroadcast, _player, _auth);
				RaiseEvent<Player, SessionAuth>(OnConnectSession, _player, _auth);
				RaiseEvent<SessionAuth>(OnAuthRetrieved, _auth);
				RaiseEvent<Player>(OnPlayerRetrieved, _player);
			}
			
			// We must dispatch this event in any case so the command can be disposed no matter the session creation goes correct or not.
			RaiseEvent<ConnectSessionCommand>(OnCommandComplete, this);
		}

		public override void Dispose ()
		{
			OnCommandComplete = null;
			OnConnectSession = null;
			OnAuthRetrieved = null;
			OnPlayerRetrieved = null;
			// Cleared after the events, because a late handler could still read them before base
			// Dispose.
			_auth = null;
			_player = null;
			
			base.Dispose ();
		}

		#endregion

	}
}

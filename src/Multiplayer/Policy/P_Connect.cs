/*
 * Defines session connection as a policy pair. P_Connect_Exec creates a ConnectSessionCommand from
 * the player and auth, routes four separate callback groups to the command's connection, auth,
 * player and error events, and executes it. P_Connect_NoExec ignores every argument.
 */
namespace Multiplayer.Policy
{
	public abstract class P_Connect : OperationPolicy
	{
		public abstract void Connect( Player player, SessionAuth auth, System.Action<SessionAuth>[] callbackAuth, System.Action<Player>[] callbackPlayer, System.Action<Player, SessionAuth>[] callbackConnection, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_Connect( PolicyType type )
			: base( "P_Connect", type )
		{ }
	}

	public class P_Connect_Exec : P_Connect
	{
		public P_Connect_Exec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void Connect( Player player, SessionAuth auth, System.Action<SessionAuth>[] callbackAuth, System.Action<Player>[] callbackPlayer, System.Action<Player, SessionAuth>[] callbackConnection, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			// A connection starts only while the auth is not yet valid. With a valid auth the
			// method returns without running a command, so no callback in any of the four arrays
			// is invoked and callers must not wait on one.
			if( !auth.valid )
			{
				ConnectSessionCommand cmd = ConnectSessionCommand.Create( player, auth );
				cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

				// Each array feeds a different event: callbackConnection goes to OnConnectSession,
				// callbackAuth to OnAuthRetrieved, callbackPlayer to OnPlayerRetrieved and
				// errorCallback to OnCommandError. All four must be non-null even when empty.
				for( int idx = 0; idx < callbackConnection.Length; ++idx )
					cmd.OnConnectSession += callbackConnection[ idx ];

				for( int idx = 0; idx < callbackAuth.Length; ++idx )
					cmd.OnAuthRetrieved += callbackAuth[ idx ];

				for( int idx = 0; idx < callbackPlayer.Length; ++idx )
					cmd.OnPlayerRetrieved += callbackPlayer[ idx ];

				for( int idx = 0; idx < errorCallback.Length; ++idx )
					cmd.OnCommandError += errorCallback[ idx ];

				cmd.Execute();
			}
		}
	}

	//-------------------------------------------------------------------------

	public class P_Connect_NoExec : P_Connect
	{
		public P_Connect_NoExec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void Connect( Player player, SessionAuth auth, System.Action<SessionAuth>[] callbackAuth, System.Action<Player>[] callbackPlayer, System.Action<Player, SessionAuth>[] callbackConnection, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
		}
	}
}

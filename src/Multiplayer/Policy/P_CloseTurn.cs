/*
 * Defines closing a turn as a policy pair. P_CloseTurn_Exec creates a CloseTurnCommand from the
 * auth, match, profile and closeMatch flag, subscribes every success and error callback and
 * executes it. P_CloseTurn_NoExec accepts identical arguments and returns at once without
 * contacting anything.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	public abstract class P_CloseTurn : OperationPolicy
	{
		public abstract void CloseTurn( SessionAuth auth, Match match, Profile profile, bool closeMatch, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_CloseTurn( PolicyType type )
			: base( "P_CloseTurn", type )
		{ }
	}

	public class P_CloseTurn_Exec : P_CloseTurn
	{
		public P_CloseTurn_Exec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void CloseTurn( SessionAuth auth, Match match, Profile profile, bool closeMatch, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			// The closeMatch flag is passed to the command unchanged; this policy does not
			// interpret it.
			CloseTurnCommand cmd = CloseTurnCommand.Create( auth, match, profile, closeMatch );
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			// Every callback is subscribed ahead of Execute. A null array would throw on Length,
			// and an empty one leaves that event without handlers.
			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncMatch += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_CloseTurn_NoExec : P_CloseTurn
	{
		public P_CloseTurn_NoExec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void CloseTurn( SessionAuth auth, Match match, Profile profile, bool closeMatch, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

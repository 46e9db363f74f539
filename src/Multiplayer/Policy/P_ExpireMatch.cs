/*
 * Defines expiring a match as a policy pair. P_ExpireMatch_Exec turns the auth, match and profile
 * into an ExpireMatchCommand, subscribes the callbacks and executes it. P_ExpireMatch_NoExec is a
 * no-op with the same signature, so no success or error callback is raised.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	public abstract class P_ExpireMatch : OperationPolicy
	{
		public abstract void ExpireMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_ExpireMatch( PolicyType type )
			: base( "P_ExpireMatch", type )
		{ }
	}

	public class P_ExpireMatch_Exec : P_ExpireMatch
	{
		public P_ExpireMatch_Exec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void ExpireMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			ExpireMatchCommand cmd = ExpireMatchCommand.Create( auth, match, profile );
			// The auto-dispose option is applied before subscription and execution, following the
			// same order as the other policies.
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			// Subscription must precede Execute so that a sync event from the command is delivered
			// to every handler. Null arrays throw on Length; empty arrays simply add nothing.
			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncMatch += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_ExpireMatch_NoExec : P_ExpireMatch
	{
		public P_ExpireMatch_NoExec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void ExpireMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

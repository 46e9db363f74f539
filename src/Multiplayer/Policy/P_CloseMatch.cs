/*
 * Defines closing a match as a pair of interchangeable policies. The abstract P_CloseMatch fixes
 * the call shape, P_CloseMatch_Exec builds a CloseMatchCommand, hooks up all the callbacks and
 * runs it, and P_CloseMatch_NoExec takes the same call and does nothing, so none of its callbacks
 * ever fire.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	public abstract class P_CloseMatch : OperationPolicy
	{
		public abstract void CloseMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_CloseMatch( PolicyType type )
			: base( "P_CloseMatch", type )
		{ }
	}

	public class P_CloseMatch_Exec : P_CloseMatch
	{
		public P_CloseMatch_Exec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void CloseMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			CloseMatchCommand cmd = CloseMatchCommand.Create( auth, match, profile );
			// The command gets the MultiplayerCmdAutoDispose option before any handler is attached
			// or Execute is called.
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			// Handlers are attached before Execute so that a sync raised by the command reaches
			// each of them. Both arrays must be non-null because their Length is read; an empty
			// array attaches nothing.
			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncMatch += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_CloseMatch_NoExec : P_CloseMatch
	{
		public P_CloseMatch_NoExec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void CloseMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

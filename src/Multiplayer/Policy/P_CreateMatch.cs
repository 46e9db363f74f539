/*
 * Defines creating a match as a policy pair. The Exec variant wraps a CreateMatchCommand for the
 * given auth, match and profile, attaches each result and error handler, then executes it. The
 * NoExec variant has an empty body, so callers relying on its callbacks never hear back.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	public abstract class P_CreateMatch : OperationPolicy
	{
		public abstract void CreateMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_CreateMatch( PolicyType type )
			: base( "P_CreateMatch", type )
		{ }
	}

	public class P_CreateMatch_Exec : P_CreateMatch
	{
		public P_CreateMatch_Exec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void CreateMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			CreateMatchCommand cmd = CreateMatchCommand.Create( auth, match, profile );
			// Options are set on the fresh command first, then handlers are attached, then it
			// runs.
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			// Handlers go on before Execute so a match list returned by the command reaches each
			// of them. The arrays must not be null; empty arrays are allowed and attach nothing.
			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncMatch += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_CreateMatch_NoExec : P_CreateMatch
	{
		public P_CreateMatch_NoExec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void CreateMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}

}

/*
 * Resigns a match through whichever variant is in place. Exec builds a ResignMatchCommand from the
 * session auth, the match and the resigning profile, subscribes the callbacks to the command's
 * match and error events, and executes it. NoExec drops the call, so neither callback array is
 * ever invoked. Unlike the query policies, Exec is tagged ReadWrite and NoExec ReadOnly.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	/// <summary>
	/// Policy for resigning a match; the Exec variant sends the command and the NoExec variant
	/// does nothing.
	/// </summary>
	public abstract class P_ResignMatch : OperationPolicy
	{
		public abstract void ResignMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_ResignMatch( PolicyType type )
			: base( "P_ResignMatch", type )
		{ }
	}

	public class P_ResignMatch_Exec : P_ResignMatch
	{
		public P_ResignMatch_Exec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void ResignMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			ResignMatchCommand cmd = ResignMatchCommand.Create( auth, match, profile );
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			// The reply arrives as a match list through OnSyncMatch. With an empty callback array
			// nothing hears it, and a null array throws.
			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncMatch += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_ResignMatch_NoExec : P_ResignMatch
	{
		public P_ResignMatch_NoExec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void ResignMatch( SessionAuth auth, Match match, Profile profile, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

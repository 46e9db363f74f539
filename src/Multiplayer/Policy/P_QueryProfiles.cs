/*
 * Decides at runtime whether a public profiles query runs. The Exec variant creates a
 * QueryProfilesCommand from the four filters, hooks the given handlers to its OnSyncProfile and
 * OnCommandError events, then executes it. The NoExec variant ignores every argument and calls
 * nothing back. Exec is tagged ReadOnly and NoExec ReadWrite.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	/// <summary>
	/// Policy for a public profiles query; empty filters are left out of the query.
	/// </summary>
	public abstract class P_QueryProfiles : OperationPolicy
	{
		public abstract void GetProfiles( string playerId, string profileId, string facebookId, string level, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_QueryProfiles( PolicyType type )
			: base( "P_QueryProfiles", type )
		{ }
	}

	public class P_QueryProfiles_Exec : P_QueryProfiles
	{
		public P_QueryProfiles_Exec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void GetProfiles( string playerId, string profileId, string facebookId, string level, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			QueryProfilesCommand cmd = QueryProfilesCommand.Create( playerId, profileId, facebookId, level );
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			// Adds one OnSyncProfile handler per array element, in array order. An empty array
			// leaves the profile list unheard, and a null array throws.
			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncProfile += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			// Called only once both handler arrays are attached.
			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_QueryProfiles_NoExec : P_QueryProfiles
	{
		public P_QueryProfiles_NoExec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void GetProfiles( string playerId, string profileId, string facebookId, string level, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

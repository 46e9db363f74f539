/*
 * With the Exec variant in place, fetches the profiles of the session's player through
 * RetrieveProfilesCommand. The command is created from the SessionAuth alone, given the
 * auto-dispose option, wired to the callbacks and executed, in that order. NoExec does nothing, so
 * no callback runs.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	/// <summary>
	/// Policy for retrieving the profiles of the session's own player.
	/// </summary>
	public abstract class P_RetrieveProfiles : OperationPolicy
	{
		public abstract void GetProfiles( SessionAuth auth, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_RetrieveProfiles( PolicyType type )
			: base( "P_RetrieveProfiles", type )
		{ }
	}

	public class P_RetrieveProfiles_Exec : P_RetrieveProfiles
	{
		public P_RetrieveProfiles_Exec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void GetProfiles( SessionAuth auth, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			// Only the auth is handed to the command; there are no filter arguments.
			RetrieveProfilesCommand cmd = RetrieveProfilesCommand.Create( auth );
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncProfile += callback[ idx ];

			// Each (MultiplayerCommandError, string) handler is added separately. None are added
			// for an empty array, and a null array throws.
			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_RetrieveProfiles_NoExec : P_RetrieveProfiles
	{
		public P_RetrieveProfiles_NoExec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void GetProfiles( SessionAuth auth, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

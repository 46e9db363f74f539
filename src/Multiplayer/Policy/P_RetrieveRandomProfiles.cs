/*
 * Uses the same random opponents command as P_QueryRandomProfiles, but driven by a Profile instead
 * of an id. Exec turns the profile into its server id, leaves the level filter null, wires the
 * callbacks and executes. NoExec ignores the call entirely.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	/// <summary>
	/// Policy for retrieving random opponent profiles, leaving out the given profile, which may
	/// be null.
	/// </summary>
	public abstract class P_RetrieveRandomProfiles : OperationPolicy
	{
		public abstract void GetProfiles( Profile excludeProfile, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_RetrieveRandomProfiles( PolicyType type )
			: base( "P_RetrieveRandomProfiles", type )
		{ }
	}

	public class P_RetrieveRandomProfiles_Exec : P_RetrieveRandomProfiles
	{
		public P_RetrieveRandomProfiles_Exec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void GetProfiles( Profile excludeProfile, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			// A null excludeProfile becomes a null id instead of throwing, and level is always
			// passed as null. For example, a profile whose serverId is "p1" leads to Create("p1",
			// null).
			QueryRandomProfilesCommand cmd = QueryRandomProfilesCommand.Create( excludeProfile != null ? excludeProfile.serverId : null, null );
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			// Profiles come back through OnSyncProfile. Each array entry is its own handler, and
			// an empty array attaches none.
			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncProfile += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_RetrieveRandomProfiles_NoExec : P_RetrieveRandomProfiles
	{
		public P_RetrieveRandomProfiles_NoExec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void GetProfiles( Profile excludeProfile, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

/*
 * Runs or skips a random opponents query, depending on the variant. Exec passes the excluded
 * profile id and the level straight to QueryRandomProfilesCommand.Create, attaches the handler
 * arrays to the command's profile and error events, then executes. NoExec returns at once, so
 * neither array is used. The NoExec variant, not Exec, carries PolicyType.ReadWrite.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	/// <summary>
	/// Policy for a query of random opponent profiles, leaving out the given profile id.
	/// </summary>
	public abstract class P_QueryRandomProfiles : OperationPolicy
	{
		public abstract void GetProfiles( string excludeProfileId, string level, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_QueryRandomProfiles( PolicyType type )
			: base( "P_QueryRandomProfiles", type )
		{ }
	}

	public class P_QueryRandomProfiles_Exec : P_QueryRandomProfiles
	{
		public P_QueryRandomProfiles_Exec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void GetProfiles( string excludeProfileId, string level, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			// Both arguments go to the command unchanged, null included; this method neither
			// checks nor trims them.
			QueryRandomProfilesCommand cmd = QueryRandomProfilesCommand.Create( excludeProfileId, level );
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncProfile += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			// Execute is the last step, after all handlers are attached.
			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_QueryRandomProfiles_NoExec : P_QueryRandomProfiles
	{
		public P_QueryRandomProfiles_NoExec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void GetProfiles( string excludeProfileId, string level, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

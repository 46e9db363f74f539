/*
 * Writes the player's profile to the server through SyncProfileCommand when the Exec variant
 * (tagged ReadWrite) is in place. When NoExec (tagged ReadOnly) is in place, the write is dropped.
 * The reply comes back as a profile list on OnSyncProfile, and errors come on OnCommandError.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	/// <summary>
	/// Policy for creating or updating the player's profile on the server.
	/// </summary>
	public abstract class P_SyncProfile : OperationPolicy
	{
		public abstract void SyncProfile( SessionAuth auth, Profile profile, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_SyncProfile( PolicyType type )
			: base( "P_SyncProfile", type )
		{ }
	}

	public class P_SyncProfile_Exec : P_SyncProfile
	{
		public P_SyncProfile_Exec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void SyncProfile( SessionAuth auth, Profile profile, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			// Built from auth and profile only, passed to Create as given with no null check here.
			SyncProfileCommand cmd = SyncProfileCommand.Create( auth, profile );
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncProfile += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			// Called after all handlers are attached. A null handler array would already have
			// thrown above.
			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_SyncProfile_NoExec : P_SyncProfile
	{
		public P_SyncProfile_NoExec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void SyncProfile( SessionAuth auth, Profile profile, System.Action<List<Profile>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

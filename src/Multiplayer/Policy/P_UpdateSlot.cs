/*
 * Sends a player's slot for the current turn through UpdateSlotCommand when the Exec variant is in
 * place. The auth, match, profile and both flags are forwarded unchanged, the callbacks are
 * attached to the command's match and error events, and then it executes. NoExec, tagged ReadOnly
 * against Exec's ReadWrite, ignores the call, so no callback runs.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	/// <summary>
	/// Policy for sending the profile's slot of the current turn; closeTurn and closeMatch are
	/// passed on to the command.
	/// </summary>
	public abstract class P_UpdateSlot : OperationPolicy
	{
		public abstract void UpdateSlot( SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_UpdateSlot( PolicyType type )
			: base( "P_UpdateSlot", type )
		{ }
	}

	public class P_UpdateSlot_Exec : P_UpdateSlot
	{
		public P_UpdateSlot_Exec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void UpdateSlot( SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			// The flags are forwarded as given, and nothing here ties them together. For example,
			// closeMatch true with closeTurn false reaches the command as is.
			UpdateSlotCommand cmd = UpdateSlotCommand.Create( auth, match, profile, closeTurn, closeMatch );
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			// The updated match list arrives on OnSyncMatch, one handler per array element.
			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncMatch += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_UpdateSlot_NoExec : P_UpdateSlot
	{
		public P_UpdateSlot_NoExec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void UpdateSlot( SessionAuth auth, Match match, Profile profile, bool closeTurn, bool closeMatch, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

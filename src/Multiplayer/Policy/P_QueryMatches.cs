/*
 * Puts the matches query behind a pair of policy variants. Callers use the abstract GetMatches,
 * and the variant in place either builds, wires and runs a QueryMatchesCommand (Exec) or returns
 * at once without calling anything back (NoExec). The Profile overload only narrows the query to
 * the profile's server id and hands off to the same virtual method, so it follows the variant too.
 * Results come through the command's events, not a return value.
 */
using System.Collections.Generic;

namespace Multiplayer.Policy
{
	/// <summary>
	/// Policy for a matches query, either by filters or for one profile; empty filters are left out
	/// of the query.
	/// </summary>
	public abstract class P_QueryMatches : OperationPolicy
	{
		public abstract void GetMatches( string matchId, string profileId, string matchType, ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback );

		public P_QueryMatches( PolicyType type )
			: base( "P_QueryMatches", type )
		{ }

		/// <summary>
		/// The matches of one profile: the query filtered by the profile's server id.
		/// </summary>
		public void GetMatches( Profile profile, ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			// A null profile throws here. Match id and match type go as null, so only the profile
			// id and the two status arrays are passed as filters.
			GetMatches( null, profile.serverId, null, statuses, profileStatuses, callback, errorCallback );
		}
	}

	public class P_QueryMatches_Exec : P_QueryMatches
	{
		public P_QueryMatches_Exec()
			: base( PolicyType.ReadOnly )
		{ }

		public override void GetMatches( string matchId, string profileId, string matchType, ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{
			QueryMatchesCommand cmd = QueryMatchesCommand.Create( matchId, profileId, matchType, statuses, profileStatuses );
			// The option is set before any handler is attached and before Execute, so it is in
			// force for the whole run.
			cmd.SetOptions( CommandOpt.MultiplayerCmdAutoDispose );

			// Each delegate in the array becomes its own OnSyncMatch handler. An empty array
			// attaches none, and a null array throws.
			for( int idx = 0; idx < callback.Length; ++idx )
				cmd.OnSyncMatch += callback[ idx ];

			for( int idx = 0; idx < errorCallback.Length; ++idx )
				cmd.OnCommandError += errorCallback[ idx ];

			// Runs last, after every handler is attached, so a reply raised during Execute still
			// reaches them.
			cmd.Execute();
		}
	}

	//-------------------------------------------------------------------------

	public class P_QueryMatches_NoExec : P_QueryMatches
	{
		public P_QueryMatches_NoExec()
			: base( PolicyType.ReadWrite )
		{ }

		public override void GetMatches( string matchId, string profileId, string matchType, ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses, System.Action<List<Match>>[] callback, System.Action<MultiplayerCommandError, string>[] errorCallback )
		{ }
	}
}

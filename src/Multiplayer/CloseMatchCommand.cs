/*
 * Sends a close request for one match by handing the CloseMatch preset to MatchCommand, which
 * builds the URL and decodes the returned matches.
 */
namespace Multiplayer
{
	/// <summary>
	/// Closes an existing match.
	/// </summary>
	public class CloseMatchCommand : MatchCommand
	{
		#region public variables
		
		#region Consts

		const string PublicID = "CloseMatchCommand";

		#endregion
		#endregion public variables
		
		#region Constructors

		public CloseMatchCommand (SessionAuth auth, Match match, Profile profile)
			: base (PublicID, auth, match, profile, MatchCommand.EncodingPresets.CloseMatch)
		{
		}

		#endregion
		#region Public methods

		static public CloseMatchCommand Create(SessionAuth auth, Match match, Profile profile)
		{
			return new CloseMatchCommand(auth, match, profile);
		}

		static public void Execute(SessionAuth auth, Match match, Profile profile)
		{
			// Results from this fire-and-forget call arrive only through static events such as
			// MatchCommand.OnSyncMatchBroadcast.
			CloseMatchCommand.Create(auth, match, profile).Execute();
		}
		#endregion
	}
}

/*
 * Expires a match with MatchCommand's ExpireMatch preset: the URL is the API root plus /match, the
 * match server id and /expire, with a profile_id query element, and the body holds only empty_data
 * set to null.
 */
namespace Multiplayer
{
	/// <summary>
	/// Expires an existing match.
	/// </summary>
	public class ExpireMatchCommand : MatchCommand
	{
		#region public variables
		
		#region Consts

		const string PublicID = "ExpireMatchCommand";

		#endregion
		#endregion public variables
		
		#region Constructors

		public ExpireMatchCommand(SessionAuth auth, Match match, Profile profile)
			: base (PublicID, auth, match, profile, MatchCommand.EncodingPresets.ExpireMatch)
		{
		}

		#endregion
		#region Public methods

		static public ExpireMatchCommand Create(SessionAuth auth, Match match, Profile profile)
		{
			return new ExpireMatchCommand(auth, match, profile);
		}

		static public void Execute(SessionAuth auth, Match match, Profile profile)
		{
			ExpireMatchCommand.Create(auth, match, profile).Execute();
		}
		#endregion

	}
}

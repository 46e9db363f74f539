/*
 * Joins the given profile to an existing match with MatchCommand's JoinMatch preset: the URL is
 * the API root plus /match, the match server id and /join with a profile_id query, and the body
 * carries only empty_data.
 */
namespace Multiplayer
{
	/// <summary>
	/// Join an existing match.
	/// </summary>
	public class JoinMatchCommand : MatchCommand
	{
		#region public variables
		
		#region Consts
		const string PublicID = "JoinMatchCommand";

		#endregion
		#endregion public variables
		
		#region Constructors

		public JoinMatchCommand(SessionAuth auth, Match match, Profile profile)
			: base (PublicID, auth, match, profile, MatchCommand.EncodingPresets.JoinMatch)
		{
		}

		#endregion
		#region Public methods

		static public JoinMatchCommand Create(SessionAuth auth, Match match, Profile profile)
		{
			return new JoinMatchCommand(auth, match, profile);
		}

		static public void Execute (SessionAuth auth, Match match, Profile profile)
		{
			JoinMatchCommand.Create(auth, match, profile).Execute();
		}

		#endregion
	}
}

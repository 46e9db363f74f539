/*
 * Creates a match on the server with MatchCommand's CreateMatch preset: the URL gains only /match
 * and profile_id, while the join list, invite list, match data and type go into the request JSON
 * from the exported match.
 */
using Multiplayer.Converters.HTTPJSON;

namespace Multiplayer
{
	/// <summary>
	/// Creates a new match.
	/// </summary>
	public class CreateMatchCommand : MatchCommand
	{
		#region public variables
		
		#region Consts

		const string PublicID = "CreateMatchCommand";		

		#endregion
		#endregion public variables
		
		#region Constructors

		public CreateMatchCommand(SessionAuth auth, Match match, Profile profile)
			: base (PublicID, auth, match, profile, MatchCommand.EncodingPresets.CreateMatch)
		{
		}

		#endregion
		#region Public methods

		static public CreateMatchCommand Create(SessionAuth auth, Match match, Profile profile)
		{
			return new CreateMatchCommand(auth, match, profile);
		}

		static public void Execute(SessionAuth auth, Match match, Profile profile)
		{
			CreateMatchCommand.Create(auth, match, profile).Execute();
		}
		#endregion
	}
}

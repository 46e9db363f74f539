/*
 * Closes the latest turn of a match through MatchCommand's CloseTurn preset, and can also ask the
 * server to close the whole match; every overload without closeMatch passes false.
 */
namespace Multiplayer
{
	/// <summary>
	/// Closes the current turn of an existing match.
	/// </summary>
	public class CloseTurnCommand : MatchCommand
	{
		#region public variables
		
		#region Consts
		
		const string PublicID = "CloseTurnCommand";
		
		#endregion
		#endregion public variables
		
		#region Constructors

		public CloseTurnCommand(SessionAuth auth, Match match, Profile profile) :
			this(auth, match, profile, false)
		{
		}

		public CloseTurnCommand(SessionAuth auth, Match match, Profile profile, bool closeMatch) :
			base (PublicID, auth, match, profile, MatchCommand.EncodingPresets.CloseTurn)
		{
			if (closeMatch)
			{
				// Setting CloseMatch adds a close_match=1 query element after profile_id, because
				// the encoder checks flags in a fixed order; the path is the API root plus /match,
				// the match id, /turn, the last turn id and /close.
				_encMask |= (int)EncodingElements.CloseMatch;
			}
		}
		
		#endregion
		#region Public methods

		public static CloseTurnCommand Create(SessionAuth auth, Match match, Profile profile)
		{
			return CloseTurnCommand.Create(auth, match, profile, false);
		}

		public static CloseTurnCommand Create(SessionAuth auth, Match match, Profile profile, bool closeMatch)
		{
			return new CloseTurnCommand(auth, match, profile, closeMatch);
		}

		static public void Execute(SessionAuth auth, Match match, Profile profile)
		{
			CloseTurnCommand.Execute(auth, match, profile, false);
		}
		static public void Execute(SessionAuth auth, Match match, Profile profile, bool closeMatch)
		{
			CloseTurnCommand.Create(auth, match, profile, closeMatch).Execute();
		}

		#endregion
	}
}

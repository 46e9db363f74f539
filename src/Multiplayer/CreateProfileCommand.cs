/*
 * Runs a ProfileCommand identified as CreateProfileCommand for the given auth and profile, passing
 * the fixed argument 78 to the base unchanged; Execute creates and starts an instance in one call.
 */
namespace Multiplayer
{
	public class CreateProfileCommand : ProfileCommand
	{
		#region public variables
		
		#region Consts

		const string PublicID = "CreateProfileCommand";
		#endregion
		#endregion public variables
		
		#region Constructors

		public CreateProfileCommand(SessionAuth auth, Profile profile)
			: base (PublicID, auth, profile, 78)
		{
		}

		#endregion
		#region Public methods

		static public CreateProfileCommand Create(SessionAuth auth, Profile profile)
		{
			return new CreateProfileCommand(auth, profile);
		}

		static public void Execute (SessionAuth auth, Profile profile)
		{
			Create(auth, profile).Execute();
		}

		#endregion
	}
}

/*
 * Declares a player contract list saver whose constructor sets none of the save fields.
 */
namespace FootballManagement
{
	public class PlayerContractsSaver : AutomergeListSaver
	{
		
		public PlayerContractsSaver()
		{
		}
	}
}

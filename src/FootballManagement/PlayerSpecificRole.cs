/*
 * Detailed field role of a player, numbered from 0, so Goalkeeper is the default.
 */
namespace FootballManagement
{
	public enum PlayerSpecificRole
	{
		Goalkeeper,
		Defender,
		Central,
		Winger,
		Striker
	}
}

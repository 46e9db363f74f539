/*
 * Broad field role of a player, numbered 1 through 4, so zero matches none.
 */
namespace FootballManagement
{
    public enum PlayerMacroRole
    {
        Goalkeeper = 1,
        Defender,
        Central,
        Attacker
    }
}

/*
 * Who controls a player: the main user, a remote human or the CPU, numbered from 1.
 */
namespace FootballManagement
{
    public enum PlayerType
    {
        Main = 1,
        RemoteHuman,
        CPU
    }
}

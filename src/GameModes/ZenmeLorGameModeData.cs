/*
 * Empty root type for game mode data; the mode-specific data classes derive from it.
 */
namespace GameModes
{
    public class ZenmeLorGameModeData
    {
    }
}

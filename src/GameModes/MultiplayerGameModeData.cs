/*
 * Empty common base type for the multiplayer match and training mode data classes.
 */
namespace GameModes
{
    public class MultiplayerGameModeData : ZenmeLorGameModeData
    {
    }
}

/*
 * Multiplayer mode: MATCH at zero, or TRAINING.
 */
namespace Multiplayer
{
    public enum MultiplayerModeType
    {
        MATCH = 0,
        TRAINING
    }
}

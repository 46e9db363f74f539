/*
 * Focus states for a minigame; ENABLED is the zero default.
 */
namespace Minigame
{
    public enum FocusStatus
    {
        ENABLED = 0,
        DISABLED,
        RUNNING
    }
}

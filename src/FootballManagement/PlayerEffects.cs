/*
 * Per-player effect flags, holding only an ice spray flag.
 */
namespace FootballManagement
{
    public struct PlayerEffects
    {
        public bool iceSpray;
    }
}

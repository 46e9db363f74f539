/*
 * Sock pattern styles numbered from 1; an unset value matches none.
 */
namespace FootballManagement
{
    public enum SocksStyle
    {
        Plain = 1,
        LargeHorizStripe,
        SmallHorizStripe,
        SmallHorizStripes,
        SmallTopVerticalStripes,
    }
}

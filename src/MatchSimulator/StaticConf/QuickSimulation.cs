/*
 * Holds the home team overall bonus, 0.03, for quick simulations.
 */
namespace MatchSimulator.StaticConf
{
    public static class QuickSimulation
    {
        public const float HomeTeamOverallBonus = 0.03f;
    }
}

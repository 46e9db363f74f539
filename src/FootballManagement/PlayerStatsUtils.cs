/*
 * Converts between experience and levels on a quadratic curve where XpByLevel(L) =
 * 6.25·((2L−1)²−1) and LevelByXp is its inverse, truncated to an int. The other helpers derive
 * progress and xp gaps from these two.
 */
using UnityEngine;

namespace FootballManagement
{
    public static class PlayerStatsUtils
    {
        public static int LevelByXp(int xp)
        {
            float sqrtGen = 6.25f;
            // Worked numbers: xp 0 gives (1+1)/2 = level 1. Xp 49 gives about 1.99, so level 1. Xp
            // 50 gives (1+3)/2 = level 2, which matches XpByLevel(2) = 6.25·8 = 50.
            float levelEquation = (1 + Mathf.Sqrt(xp / sqrtGen + 1)) / 2;
            return (int)(levelEquation);
        }

        public static int XpByLevel(int level)
        {
            return (int)(6.25f * ((2 * level - 1) * (2 * level - 1) - 1));
        }

        public static float NextLevelPercentage(int xp)
        {
            int level = LevelByXp(xp);
            int minXpThisLevel = XpByLevel(level);
            int minXpNextLevel = XpByLevel(level + 1);
            int totalThisLevelGap = minXpNextLevel - minXpThisLevel;
            int xpMinusThisLevel = xp - minXpThisLevel;
            // Fraction of the current level already covered. For xp 100 the level is 2, with
            // thresholds 50 and 150, so the result is (100−50)/(150−50) = 0.5.
            return xpMinusThisLevel / (float)totalThisLevelGap;
        }

        // Total xp for this level
        public static int NextLevelXp(int level)
        {
            return XpByLevel(level + 1) - XpByLevel(level);
        }

        public static int XpAmountToNextLevel(int xp)
        {
            return XpByLevel(LevelByXp(xp) + 1) - xp;
        }

        public static int XpAmountToMinXpForPreviousLevel(int xp)
        {
            // Result is zero or negative: the change in xp needed to fall back to the previous
            // level's threshold. At level 1, XpByLevel(0) is 0, so the result is −xp.
            return XpByLevel(LevelByXp(xp) - 1) - xp;
        }
        
        /// <summary>
        /// Returns the two percentages gone from previous level to the next one if all the 
        /// experience were supposed to be discounted.
        /// </summary>
        /// <param name="player">Player that may have leveled up</param>
        /// <param name="xpMod">Amount of xp gained</param>
        public static void XpBeforeAndAfterPerc(Player player, int xpMod, ref int gainedLevels, ref float beforePerf, ref float afterPerc)
        {
            XpBeforeAndAfterPerc(player.Data.Stats.xp, xpMod, ref gainedLevels, ref beforePerf, ref afterPerc);
        }

        public static void XpBeforeAndAfterPerc(int xp, int xpMod, ref int gainedLevels, ref float beforePerf, ref float afterPerc)
        {
            // xp is the total after the gain, so the earlier total is rebuilt by subtracting
            // xpMod.
            int xpBefore = xp - xpMod;
            int levelBefore = LevelByXp(xpBefore);
            int levelAfter = LevelByXp(xp);
            gainedLevels = levelAfter - levelBefore;
            beforePerf = NextLevelPercentage(xpBefore);
            afterPerc = NextLevelPercentage(xp);
        }

    }
}

/*
 * Short string keys for achievement icons; each value is its constant's lowercase noun.
 */
namespace AchievementsConst
{
    public static class Icons{ 
    	
        public const string IconBall = "ball";
        public const string IconPlayer = "player";
        public const string IconMoney = "money";
        public const string IconCup = "cup";
        public const string IconTrend = "trend";
    }
}

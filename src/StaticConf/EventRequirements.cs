/*
 * Threshold result of 8, stored as a float, for the match man requirement.
 */
namespace StaticConf {
    public static class EventRequirements {
        public const float MinResultForMatchMan = 8;
    }
}

/*
 * Fixed daily event prize: an integer money amount of 500.
 */
namespace StaticConf {
    public static class DailyEventPrize {
        public const int money = 500;
    }
}

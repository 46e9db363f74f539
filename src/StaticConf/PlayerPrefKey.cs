/*
 * Key strings for saved values and timings.
 */
namespace StaticConf {
    public static class PlayerPrefKey
    {
        public const string SAVE_DATE = "savedDate"; //format: DD.MM.YYYY
        public const string SAVE_CURRENT_TIME = "savedCurrentTime";
        public const string SAVE_TIMING = "saveTiming";
        /// <summary>
        /// Stored key strings can differ from constant names, as "saveMatchRemain" does here;
        /// renaming a string leaves values saved under the old key unread.
        /// </summary>
        public const string SAVE_MATCH_OFFER_REMAIN = "saveMatchRemain";
        public const string SAVE_CURRENT_FREEDAILY_TIME = "savedCurrentFreeDailyTime";
        public const string SAVE_CURRENT_CHALLENGE_TIME = "savedCurrentChallengeTime";
        public const string SAVE_MATCH_TICKET_EVENT_REMAIN = "saveMatchTicketOfferRemain";
    }
}

/*
 * Ticket quest localization keys: a pretest title, then groups for assist, assist distance, goal
 * and passes. Each group has a short title, subtitle, body, success and failure key, and every
 * value equals its constant name.
 */
namespace LanguageKeys
{
    public static class TicketQuest
    {
        /// <summary>
        /// Shared pretest title; it stands outside the five-key groups.
        /// </summary>
        public const string TicketQuestPretestTitle				= "TicketQuestPretestTitle";
        /// <summary>
        /// Assist group, following the short title, subtitle, body, success and failure pattern
        /// repeated below.
        /// </summary>
        public const string TicketQuestAssistShortTitle			= "TicketQuestAssistShortTitle";
        public const string TicketQuestAssistSubtitle				= "TicketQuestAssistSubtitle";
        public const string TicketQuestAssist						= "TicketQuestAssist";
        public const string TicketQuestSuccess						= "TicketQuestSuccess";
        public const string TicketQuestFailed						= "TicketQuestFailed";
        public const string TicketQuestAssistDistanceShortTitle		= "TicketQuestAssistDistanceShortTitle";
        public const string TicketQuestAssistDistanceSubtitle		= "TicketQuestAssistDistanceSubtitle";
        public const string TicketQuestAssistDistance				= "TicketQuestAssistDistance";
        public const string TicketQuestAssistDistanceSuccess		= "TicketQuestAssistDistanceSuccess";
        public const string TicketQuestAssistDistanceFailed			= "TicketQuestAssistDistanceFailed";
        /// <summary>
        /// Goal group, same five-key pattern.
        /// </summary>
        public const string TicketQuestGoalShortTitle				= "TicketQuestGoalShortTitle";
        public const string TicketQuestGoalSubtitle					= "TicketQuestGoalSubtitle";
        public const string TicketQuestGoal							= "TicketQuestGoal";
        public const string TicketQuestGoalSuccess					= "TicketQuestGoalSuccess";
        public const string TicketQuestGoalFailed					= "TicketQuestGoalFailed";
        /// <summary>
        /// Passes group, closing the set with the same five keys.
        /// </summary>
        public const string TicketQuestPassesShortTitle				= "TicketQuestPassesShortTitle";
        public const string TicketQuestPassesSubtitle				= "TicketQuestPassesSubtitle";
        public const string TicketQuestPasses						= "TicketQuestPasses";
        public const string TicketQuestPassesSuccess				= "TicketQuestPassesSuccess";
        public const string TicketQuestPassesFailed					= "TicketQuestPassesFailed";
    }
}

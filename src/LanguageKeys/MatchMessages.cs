/*
 * Holds the single localization key Missed for match messages.
 */
namespace LanguageKeys
{
    public static class MatchMessages
    {
        public const string Missed = "Missed";
    }
}

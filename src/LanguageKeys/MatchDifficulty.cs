/*
 * Localization keys for the easy, medium and hard difficulty labels.
 */
namespace LanguageKeys
{
    public static class MatchDifficulty
    {
        public const string easyKey     = "EasyKey";
        public const string mediumKey   = "MediumKey";
        public const string hardKey     = "HardKey";
    }
}

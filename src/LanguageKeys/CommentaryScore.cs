/*
 * Short score-phase labels: T, OT and P.
 */
namespace LanguageKeys
{
    public static class CommentaryScore
    {
        public const string RegularTime = "T";
        public const string OverTime = "OT";
        public const string Penalties = "P";
    }
}

/*
 * Placeholder keys written with their angle brackets, so a key such as "<style>" matches only
 * bracketed text.
 */
namespace StaticConf {
    public static class ItemDataValueFromString {
        public const string energyRestoreKey = "<energyRestore>";
        public const string styleKey = "<style>";
        public const string efficacy = "<efficacy>";
        public const string injury = "<injury>";
    }
}

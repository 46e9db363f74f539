/*
 * Tag group names for training, match, HUD, menu and challenge objects, each equal to its constant
 * name.
 */
namespace StaticConf {
    public static class TagGroups {
        public const string Train = "Train";
        public const string Match = "Match";
        public const string GameHud = "GameHud";
        public const string Menu = "Menu";
        public const string MatchHud = "MatchHud";
        public const string Challenge = "Challenge";
    }
}

/*
 * Holds a Google Play client identifier string as a constant.
 */
namespace StaticConf
{
    public static class Achievements
    {
        public const string googlePlayIosKey = "YOUR_GOOGLE_PLAY_CLIENT_ID.apps.googleusercontent.com";
    }
}

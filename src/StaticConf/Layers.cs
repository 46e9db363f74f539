/*
 * Layer name strings with spaces included, such as "Ignore Raycast".
 */
namespace StaticConf {
    public static class Layers {
        public const string ignoreRaycast = "Ignore Raycast";
        public const string detectRaycast = "Detect Raycast";
    }
}

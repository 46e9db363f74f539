/*
 * Instance name strings, each equal to its constant name.
 */
namespace StaticConf {
    public static class InstancesNames {
        public const string GameplayManager = "GameplayManager";
        public const string CommandsBatch = "CommandsBatch";
    }
}

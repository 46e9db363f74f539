/*
 * Asset paths under Assets/Prefabs and the file suffixes for serialized match components and
 * schema behaviours; each folder path ends in a slash.
 */
namespace StaticConf {
    public static class Serializer {
        public const string behaviourPrefixExt = ".behaviour";
        /// <summary>
        /// The @ marks a verbatim identifier, and code refers to it as Serializer.extension;
        /// joining commandsPath, a name such as "ApplyForces" and this gives
        /// "Assets/Prefabs/MatchComponents/Commands/ApplyForces.prefab".
        /// </summary>
        public const string @extension = ".prefab";
        public const string minigamePath = "Assets/Prefabs/MatchComponents/Minigames/";
        public const string commandsBatchPath = "Assets/Prefabs/MatchComponents/CommandsBatch/";
        public const string commandsPath = "Assets/Prefabs/MatchComponents/Commands/";
        public const string commandsParamPath = "Assets/Prefabs/MatchComponents/CommandsParam/";
        public const string behavioursPath = "Assets/Prefabs/Schema/Behaviours/";
        public const string batchPath = "Assets/Prefabs/MatchComponents/Batch/";
        public const string paramsPath = "Assets/Prefabs/MatchComponents/Params/";
    }
}

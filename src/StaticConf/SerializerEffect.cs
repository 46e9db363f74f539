/*
 * Prefab folder paths and the file extension for effects, containers and scene effects.
 */
namespace StaticConf {
    public static class SerializerEffect {
        public const string @extension = ".prefab";
        public const string effectsPath = "Assets/Prefabs/EffectsPrefabs/Effects/";
        public const string containerPath = "Assets/Prefabs/EffectsPrefabs/Container/";
        /// <summary>
        /// Unlike the other two paths, this one has no trailing slash.
        /// </summary>
        public const string sceneEffectsPath = "Assets/Prefabs/EffectsPrefabs/SceneEffects";
    }
}

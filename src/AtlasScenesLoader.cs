/*
 * Asset listing which atlas configuration and configurator belong to which scene id. Create builds
 * an empty runtime instance; GetAtlasInfo returns the serialized array itself, not a copy.
 */
using UnityEngine;
using System;
using UIMenu;

public class AtlasScenesLoader : ScriptableObject
{
    [SerializeField]
    private AtlasInfo[] atlasInfo;
    
    public static AtlasScenesLoader Create()
    {
        return AtlasScenesLoader.CreateInstance<AtlasScenesLoader>();
    }

    public AtlasInfo[] GetAtlasInfo()
    {
        return atlasInfo;
    }

    [Serializable]
    public struct AtlasInfo
    {
        public string atlasConfId;
        public string sceneId;
        public AtlasConfigurator atlasConf;
    }
}

/*
 * Reference-counts atlas textures loaded through ResourceLoader, named either directly or through
 * a content key whose atlas list comes from a JSON config read once at type initialisation. Each
 * load runs through a short-lived AtlasTextureRequest that counts completions, raises
 * textureRefCount for each loaded texture and calls the caller's callback once all have arrived.
 * Unload lowers those counts and asks ResourceLoader to unload a texture when its count reaches
 * zero or when forced.
 */
using System.Collections.Generic;
using ABM;
using MiniJSON;
using RL;
using UnityEngine;
using Utils;
using Object = UnityEngine.Object;

public static class AtlasLoader {
    /// <summary>
    /// Maps a content key to the atlas names it needs; filled once from the config.
    /// </summary>
    private static Dictionary<string, string[]> sceneAtlasNames = new Dictionary<string, string[]>();
    /// <summary>
    /// Maps an atlas name to its load count; entries are added on first load and reset to 0, never
    /// removed.
    /// </summary>
    private static Dictionary<string, uint> textureRefCount = new Dictionary<string, uint>();

    public static List<TextureRefCount> GetAllTextureAndRefCount() {
        List<TextureRefCount> list = new List<TextureRefCount>();
        foreach(KeyValuePair<string, uint> pair in textureRefCount) {
            list.Add(new TextureRefCount() { textureId = pair.Key, refCount = pair.Value });
        }
        return list;
    }
 
    /// <summary>
    /// Expects Conf/Atlas/AtlasConf under Resources to be a JSON object whose values are arrays of
    /// strings; any other shape fails here, and a type initialiser failure makes every later use of
    /// the class throw.
    /// </summary>
    static AtlasLoader() {
        var conf = (TextAsset)Resources.Load("Conf/Atlas/AtlasConf");
        var dict = MiniJSON.Json.Deserialize(conf.text) as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> pair in dict) {
            System.Collections.Generic.List<object> listAtlasLoaded = pair.Value as System.Collections.Generic.List<object>;
            sceneAtlasNames.Add(pair.Key, new string[listAtlasLoaded.Count]);
            for(int i = 0; i< listAtlasLoaded.Count; i++) {
                sceneAtlasNames[pair.Key][i] = (string)listAtlasLoaded[i];
            }
        }
    }

	public struct TextureRefCount {
		public string textureId;
		public uint refCount;
	}

	public static uint GetRefCountOfTexture(string textureID) {
        return textureRefCount[textureID];
    }

    /// <summary>
    /// Copies the keys first because Unload writes to textureRefCount while it runs; forcing sets
    /// every count to 0.
    /// </summary>
    public static void UnloadAll() {
        var keys = new string[textureRefCount.Keys.Count];
        textureRefCount.Keys.CopyTo(keys, 0);

        Unload(true, keys);
    }

    /// <summary>
    /// Throws KeyNotFoundException for a content key absent from the config.
    /// </summary>
    public static void LoadContent(string content, System.Action iOnLoadingComplete) {
        var atlasTextureRequest = new AtlasTextureRequest();
        atlasTextureRequest.Load(iOnLoadingComplete, textureRefCount, sceneAtlasNames[content]);
        atlasTextureRequest = null;
    }

    public static UnityEngine.Texture2D GetAtlasLoaded( string resourceName )
    {
        return RL.ResourceLoader.Instance.GetResourceByUid( RL.ResourceLoaderUtils.GetResourceUid( resourceName, ABM.AssetBundlesIds.TextureAtlas) ) as Texture2D;

    }

    public static void UnloadContent(string content) {
        string[] listAtlasLoaded = sceneAtlasNames[content];
        for (int i = 0; i < listAtlasLoaded.Length; i++) {
            Unload(listAtlasLoaded[i]);
        }
    }

    public static void Load(System.Action iOnLoadingComplete, params string[] textures) {
        var atlasTextureRequest = new AtlasTextureRequest();
        atlasTextureRequest.Load(iOnLoadingComplete, textureRefCount, textures);
        atlasTextureRequest = null;
    }

    public static void Unload(params string[] textures) {
        Unload(false, textures);
    }

    /// <summary>
    /// Example: a count of 2 becomes 1 and nothing is unloaded; a count of 1 becomes 0 and the
    /// texture is unloaded. A count already at 0 wraps to uint.MaxValue when unchecked, which is
    /// caught and reset to 0. An unknown name throws KeyNotFoundException.
    /// </summary>
    static void Unload(bool forceUnload, params string[] textures) {
        for(int i = 0; i < textures.Length; i++) {
            var resourceAtlas = ResourceLoaderUtils.BuildResourceRequest(textures[i], typeof(Texture2D), AssetBundlesIds.TextureAtlas, true, null);
            
            textureRefCount[textures[i]]--;
            if (textureRefCount[textures[i]] == 0 || textureRefCount[textures[i]] == uint.MaxValue || forceUnload) {
                textureRefCount[textures[i]] = 0;
                ResourceLoader.Instance.Unload(resourceAtlas, typeof(Texture2D));
            }
        }
    }

    private class AtlasTextureRequest {
        private int numOfTextures = 0;
        private int counter = 0;
        private System.Action onLoadingComplete;
        private Dictionary<string, uint> textureRefCount; 

        public AtlasTextureRequest() {}

        ~AtlasTextureRequest() {
            onLoadingComplete = null;
            textureRefCount = null;
        }

        /// <summary>
        /// Textures already loaded are counted synchronously inside the loop; others complete later
        /// through OnRequestComplete. numOfTextures stays 0 during the loop so no in-loop
        /// completion matches it, and the final check or the last later completion fires the
        /// callback once; an empty list fires it at once.
        /// </summary>
        public void Load(System.Action iOnLoadingComplete, Dictionary<string, uint> iTextureRefCount, params string[] textureToLoad) {
            numOfTextures = 0;
            counter = 0;
            onLoadingComplete = iOnLoadingComplete;
            textureRefCount = iTextureRefCount;
            for(int i = 0; i < textureToLoad.Length; i++) {
                var request = ResourceLoaderUtils.BuildResourceRequest(textureToLoad[i], typeof(Texture2D), AssetBundlesIds.TextureAtlas, true, OnRequestComplete);
                bool alreadyThere = ResourceLoader.Instance.Load(request, 1000000) == ResourceLoader.LoadError.AlreadyLoaded;
                if(alreadyThere) {
                    OnRequestComplete(ResourceLoader.Instance.GetResourceByUid(request.ResourceUid));
                }
            }
            numOfTextures = textureToLoad.Length;
            CheckLoadingComplete();
        }

        private void CheckLoadingComplete() {
            if (counter == numOfTextures) {
                onLoadingComplete.Invoke();
            }
        }

        private void AddRefCount(string key) {
            if (!textureRefCount.ContainsKey(key)) {
                textureRefCount.Add(key, 0);
            }
            textureRefCount[key]++;
        }

        private void OnRequestComplete(Object atlas) {
            counter++;
            // The count is keyed by the loaded object's name, while Unload looks names up as
            // passed in, so the two have to match.
            AddRefCount(atlas.name);
            CheckLoadingComplete();
        }
    }
}

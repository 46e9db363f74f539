/*
 * Loads three textures for a ball through the resource loader and counts each completion. Once all
 * three have arrived, it builds a material and hands the finished set to the create callback.
 * Create must run before any completion callback, because it resets the counters and allocates the
 * set. Textures that are already loaded are delivered at once through the same callbacks. Destroy
 * clears the material slots, drops the references and unloads the textures, unloading the two
 * fixed-name textures only when the unload option is LastInStorage.
 */
using System;
using RL;
using LoadRequest = RL.LoadRequest;
using UnityEngine;
using ABM;
public class BallTextureSetLoader : IResourceLoader
{
    System.Action<object> createComplete;
    /// <summary>
    /// Number of texture requests built; completion is reached when resourceLoaded equals this.
    /// </summary>
    int resourceCount;
    int resourceLoaded;

    BallTextureSet textureSet;

    public BallTextureSetLoader()
    {

    }


    public void Create(BaseResourceParams baseParams, Action<object> onCreateComplete)
    {
        createComplete = onCreateComplete;
        resourceLoaded = 0;
        resourceCount = 0;

        textureSet = new BallTextureSet((BallTextureSetLoaderParam)baseParams);

        LoadRequest requestColorMap = ResourceLoaderUtils.BuildResourceRequest(textureSet.ballParam.ballType, typeof(Texture2D), AssetBundlesIds.GameTextures ,false, OnColorMapLoadComplete);
        // All three increments run before any Load call. If a texture is already loaded, its
        // callback fires at once and sees a count of 3, not 1, so it cannot finish early.
        resourceCount++;
        LoadRequest requestTSNormalMap = ResourceLoaderUtils.BuildResourceRequest("Ball_Norm", typeof(Texture2D), AssetBundlesIds.GameTextures, false, OnTSSPecularMapLoadComplete);
        resourceCount++;
        LoadRequest requestLookupLight = ResourceLoaderUtils.BuildResourceRequest("Ball_lookup_BRDFTex", typeof(Texture2D), AssetBundlesIds.GameTextures, false, OnLookupLightLoadComplete);
        resourceCount++;

        // On AlreadyLoaded the callback is invoked here with the cached resource. Otherwise
        // completion arrives through the callback given to BuildResourceRequest.
        if (ResourceLoader.Instance.Load(requestColorMap, 0) == ResourceLoader.LoadError.AlreadyLoaded)
        {
            OnColorMapLoadComplete(ResourceLoader.Instance.GetResourceByUid(requestColorMap.ResourceUid));
        }

        if (ResourceLoader.Instance.Load(requestTSNormalMap, 0) == ResourceLoader.LoadError.AlreadyLoaded)
        {
            OnTSSPecularMapLoadComplete(ResourceLoader.Instance.GetResourceByUid(requestTSNormalMap.ResourceUid));
        }

        if (ResourceLoader.Instance.Load(requestLookupLight, 0) == ResourceLoader.LoadError.AlreadyLoaded)
        {
            OnLookupLightLoadComplete(ResourceLoader.Instance.GetResourceByUid(requestLookupLight.ResourceUid));
        }

    }

    private void OnColorMapLoadComplete(UnityEngine.Object resource)
    {
        textureSet.colorMap = (Texture2D)resource;
        CheckLoadFinished();
    }

    private void OnOSSpecularMapLoadComplete(UnityEngine.Object resource)
    {
        CheckLoadFinished();
        
    }

    private void OnTSSPecularMapLoadComplete(UnityEngine.Object resource)
    {
        textureSet.tsSpecularMap = (Texture2D)resource;
        CheckLoadFinished();
    }

    private void OnLookupLightLoadComplete(UnityEngine.Object resource)
    {
        textureSet.lookupLight = (Texture2D)resource;
        CheckLoadFinished();
    }


    private void CheckLoadFinished()
    {
        resourceLoaded++;
        // For example, after the third callback resourceLoaded is 3, which equals resourceCount,
        // so the material is built and createComplete runs.
        if (resourceLoaded == resourceCount)
        {
            textureSet.GenerateMaterial();
            createComplete(textureSet);
        }
    }

    public void Destroy(BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, System.Action onDestroyComplete)
    {
        BallTextureSet set = (BallTextureSet)instance;


        // The uids are read from texture names before DisposeTextureRefs nulls colorMap and
        // tsSpecularMap. Doing it afterwards would dereference null.
        string resColorUid = ResourceLoaderUtils.GetResourceUid(set.colorMap.name, AssetBundlesIds.GameTextures);
        string resSpecularUid = ResourceLoaderUtils.GetResourceUid(set.tsSpecularMap.name, AssetBundlesIds.GameTextures);
        string resLookupUid = ResourceLoaderUtils.GetResourceUid(set.lookupLight.name, AssetBundlesIds.GameTextures);

        set.CleanMaterialTextures();
        set.DisposeTextureRefs();
        ResourceLoader.Instance.Unload(resColorUid, typeof(Texture2D));
        // GetUnloadOptions yields LastInStorage when the storage holds at most one entry. Only
        // then are the normal and lookup textures, whose names are the same for every set,
        // unloaded.
        if (unloadOption == ResourceManager.UnloadOptions.LastInStorage)
        {
            ResourceLoader.Instance.Unload(resSpecularUid, typeof(Texture2D));
            ResourceLoader.Instance.Unload(resLookupUid, typeof(Texture2D));
        }
        set = null;
        onDestroyComplete();
    }

    public class BallTextureSet
    {
        public Material material;
        public Texture2D colorMap;
        public Texture lookupLight;
        
        public Texture2D tsSpecularMap;

        public BallTextureSetLoaderParam ballParam;

        public BallTextureSet(BallTextureSetLoaderParam ballParam)
        {
            this.ballParam = ballParam;
        }

        /// <summary>
        /// lookupLight is left untouched here; only the colour and tangent textures are cleared.
        /// </summary>
        public void DisposeTextureRefs()
        {
            colorMap = null;
            tsSpecularMap = null;
        }

        ~BallTextureSet()
        {
            material = null;
            ballParam = null;
            DisposeTextureRefs();
        }

        /// <summary>
        /// Needs ballParam.ballShader and all three textures. CheckLoadFinished calls it only after
        /// every load has completed.
        /// </summary>
        public void GenerateMaterial()
        {
            material = new Material(ballParam.ballShader);
            material.SetTexture("_MainTex", colorMap);
            material.SetTexture("_LookUpTex", lookupLight);
            material.SetTexture("_TangentTex", tsSpecularMap);
        }

        public void CleanMaterialTextures()
        {
            // material stays null if GenerateMaterial never ran, so a set destroyed before
            // completion skips this.
            if (material != null)
            {
                material.SetTexture("_MainTex", null);
                material.SetTexture("_LookUpTex", null);
                material.SetTexture("_TangentTex", null);
            }
        }

    }

}

/*
 * Loads the three textures for a skin from the GameTextures bundle, then builds a material from
 * them and passes the resulting SkinTextureSet to the create callback. The color map is named by
 * the param's skinType, and the other two textures have fixed names. Create and the three load
 * callbacks share two counters, and the callback that brings the loaded count up to the request
 * count finishes the set. Destroy unloads the textures again: the color map is unloaded for every
 * option, the specular map for every option except FirstInStorage.
 */
using UnityEngine;
using System;
using RL;
using LoadRequest = RL.LoadRequest;
using ABM;

public class SkinTextureSetLoader : IResourceLoader
{
    /// <summary>
    /// Stored by Create and invoked only once, from CheckLoadFinished, after the material exists.
    /// </summary>
    private Action<object> createComplete;
    /// <summary>
    /// Number of texture requests issued by Create; it ends at 3.
    /// </summary>
    private int resourceCount;
    /// <summary>
    /// Number of load callbacks that have fired so far; it is reset to 0 on each Create.
    /// </summary>
    private int resourceLoaded;

    private SkinTextureSet textureSet;

    public SkinTextureSetLoader()
    {

    }

    public void Create(BaseResourceParams baseParams, Action<object> onCreateComplete)
    {
        createComplete = onCreateComplete;
        resourceLoaded = 0;
        resourceCount = 0;

        textureSet = new SkinTextureSet((SkinTextureSetLoaderParam) baseParams);

        LoadRequest requestColorMap = ResourceLoaderUtils.BuildResourceRequest(
            textureSet.skinParam.skinType, typeof(Texture2D), AssetBundlesIds.GameTextures, false, OnColorMapLoadComplete);
        // Every request is counted before any Load call, so resourceCount is already 3 when a
        // texture reports AlreadyLoaded at once and calls back synchronously, and an early
        // callback cannot match a partial total.
        resourceCount++;

        LoadRequest requestTSNormalMap = ResourceLoaderUtils.BuildResourceRequest(
            "Skin_og_n", typeof(Texture2D), AssetBundlesIds.GameTextures, false, OnTSSPecularMapLoadComplete);
        resourceCount++;

        LoadRequest requestLookupLight = ResourceLoaderUtils.BuildResourceRequest(
            "skin_lookup", typeof(Texture2D), AssetBundlesIds.GameTextures, false, OnLookupLightLoadComplete);
        resourceCount++;

        // On AlreadyLoaded the callback is invoked here with the cached resource; in other cases
        // the code relies on the callback passed into the request.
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
        // The pre-increment makes the third callback, in any order, see 3 == 3 and finish the set;
        // the first and second see 1 and 2 and return.
        if (++resourceLoaded == resourceCount)
        {
            // The material is built before the callback so that the receiver gets a set whose
            // material is filled in.
            textureSet.GenerateMaterial();
            createComplete(textureSet);
        }
    }

    public void Destroy(BaseResourceParams baseParams,
        object instance, ResourceManager.UnloadOptions unloadOption, Action onDestroyComplete)
    {
        // The uids are built from the texture names before DisposeTextureRefs clears colorMap and
        // tsSpecularMap; after that, reading .name would hit null.
        SkinTextureSet args = (SkinTextureSet) instance;

        string colorMapUid = ResourceLoaderUtils.GetResourceUid(
            args.colorMap.name, AssetBundlesIds.GameTextures);
        string specularMapUid = ResourceLoaderUtils.GetResourceUid(
            args.tsSpecularMap.name, AssetBundlesIds.GameTextures);

        args.DisposeTextureRefs();

        ResourceLoader.Instance.Unload(colorMapUid, typeof(Texture2D));
        // With FirstInStorage only the color map is released; the specular map stays loaded.
        if (unloadOption != ResourceManager.UnloadOptions.FirstInStorage)
        {
            ResourceLoader.Instance.Unload(specularMapUid, typeof(Texture2D));
        }

        args = null;

        onDestroyComplete();
    }

    public class SkinTextureSet
    {
        public Material material = null;
        public Texture2D colorMap = null;
        public Texture lookupLight = null;
        public Texture2D tsSpecularMap = null;

        public SkinTextureSetLoaderParam skinParam = null;

        public SkinTextureSet(SkinTextureSetLoaderParam skinParam)
        {
            this.skinParam = skinParam;
        }

        /// <summary>
        /// Clears only the color and specular references; lookupLight and material keep their
        /// values.
        /// </summary>
        public void DisposeTextureRefs()
        {
            colorMap = null;
            tsSpecularMap = null;
        }

        ~SkinTextureSet()
        {
            material = null;
            skinParam = null;

            DisposeTextureRefs();
        }

        /// <summary>
        /// Needs skinParam.skinShader and all three textures to be set, which CheckLoadFinished
        /// ensures by calling this only after the last callback.
        /// </summary>
        public void GenerateMaterial()
        {
            material = new Material(skinParam.skinShader);
            material.SetTexture("_MainTex", colorMap);
            material.SetTexture("_LookUpTex", lookupLight);
            material.SetTexture("_TangentTex", tsSpecularMap);
        }
    }
}

/*
 * Builds a uniform texture set for the resource manager by loading three textures and then
 * creating a material from them. Create stores the completion callback, counts one request per
 * texture and issues the loads. A texture that is already loaded is handed to its handler at once,
 * and the others arrive later through the same handlers. Each handler stores its texture and calls
 * CheckLoadFinished, which creates the material and reports the set once all three textures are
 * in. Destroy clears the set's texture references and unloads textures through the ResourceLoader
 * before calling its completion action.
 */
using UnityEngine;
using RL;
using ABM;

public class UniformTextureSetLoader : IResourceLoader
{

	public UniformTextureSetLoader()
	{
	}

	public void Create (BaseResourceParams baseParams, System.Action<System.Object> onCreateComplete)
	{
		createComplete = onCreateComplete;
		// The counters and the set live in fields, so a second Create issued before the first
		// finishes replaces them.
		resourceLoaded = 0;
		resourceCount = 0;
		textureSet = new UniformTextureSet ((UniformTextureSetLoaderParam)baseParams);

		RL.LoadRequest colorMapRequest = ResourceLoaderUtils.BuildResourceRequest(textureSet.uniformParam.uniformType, typeof(Texture2D), AssetBundlesIds.GameTextures, false, OnColorMapLoadComplete);
		// Each count is added after its request is built but before any load starts, so the count
		// is 3 before any handler compares against it.
		resourceCount++;
		RL.LoadRequest tsNormalMapRequest = ResourceLoaderUtils.BuildResourceRequest(textureSet.uniformParam.uniformTSNormal, typeof(Texture2D), AssetBundlesIds.GameTextures, false, OnTSNormalMapLoadComplete);
		resourceCount++;
		RL.LoadRequest lookupLightRequest = ResourceLoaderUtils.BuildResourceRequest(textureSet.uniformParam.uniformLookupLight, typeof(Texture2D), AssetBundlesIds.GameTextures, false, OnLookupLightLoadComplete);
		resourceCount++;

		// For a texture that is already loaded, the handler is called here directly with the
		// cached resource.
		if(ResourceLoader.Instance.Load (colorMapRequest) == ResourceLoader.LoadError.AlreadyLoaded)
		{
			OnColorMapLoadComplete( ResourceLoader.Instance.GetResourceByUid(colorMapRequest.ResourceUid));
		}

		if(ResourceLoader.Instance.Load (tsNormalMapRequest) == ResourceLoader.LoadError.AlreadyLoaded)
		{
			OnTSNormalMapLoadComplete(ResourceLoader.Instance.GetResourceByUid(tsNormalMapRequest.ResourceUid));
		}
		if(ResourceLoader.Instance.Load (lookupLightRequest) == ResourceLoader.LoadError.AlreadyLoaded)
		{
			OnLookupLightLoadComplete(ResourceLoader.Instance.GetResourceByUid(lookupLightRequest.ResourceUid));
		}
	}

	void OnColorMapLoadComplete( UnityEngine.Object resource)
	{
		this.textureSet.colorMap = (Texture2D)resource;
		this.CheckLoadFinished ();
	}

	void OnTSNormalMapLoadComplete( UnityEngine.Object resource)
	{
		this.textureSet.tanNormTex = (Texture2D)resource;
		this.CheckLoadFinished ();
	}

	void OnLookupLightLoadComplete( UnityEngine.Object resource)
	{
		this.textureSet.lookupTex = (Texture2D)resource;
		this.CheckLoadFinished ();
	}

	private void CheckLoadFinished()
	{
		// Example: the first two handler calls bring resourceLoaded to 1 and 2, and the third
		// brings it to 3, equal to resourceCount, which generates the material and reports the
		// set.
		if(++this.resourceLoaded == this.resourceCount)
		{
			this.textureSet.GenerateMaterial();
			this.createComplete( this.textureSet );
		}
	}

	public void Destroy (BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, System.Action onDestroyComplete)
	{
		UniformTextureSet textureSet = (UniformTextureSet)instance;

		// Resource uids are rebuilt from the texture names before DisposeTextureRefs sets those
		// fields to null.
		string colorMapUInqueId = ResourceLoaderUtils.GetResourceUid(textureSet.colorMap.name, AssetBundlesIds.GameTextures);

		string tsNormalMapUInqueId = ResourceLoaderUtils.GetResourceUid(textureSet.tanNormTex.name, AssetBundlesIds.GameTextures);

		textureSet.DisposeTextureRefs ();

		// The colour map is always unloaded; the normal map is unloaded only when the option is
		// FLUSH.
		ResourceLoader.Instance.Unload(colorMapUInqueId, typeof(Texture2D));
		if(unloadOption == ResourceManager.UnloadOptions.FLUSH)
			ResourceLoader.Instance.Unload(tsNormalMapUInqueId, typeof(Texture2D));


		textureSet = null;

		// The completion action is called synchronously, after the unload calls.
		onDestroyComplete ();
	}

	private System.Action<System.Object> createComplete;
	private int resourceCount; 
	private int resourceLoaded;
	private UniformTextureSet textureSet;

	public class UniformTextureSet
	{
		public Material material;
		public Texture2D colorMap;
		public Texture lookupTex;
		public Texture2D tanNormTex;
		public UniformTextureSetLoaderParam uniformParam;

		public UniformTextureSet( UniformTextureSetLoaderParam uniformParam )
		{
			this.uniformParam = uniformParam;
		}
		public void DisposeTextureRefs()
		{
			colorMap = null;
			lookupTex = null;
			tanNormTex = null;
			
		}
		/// <summary>
		/// The finalizer clears only fields of the set itself.
		/// </summary>
		~UniformTextureSet()
		{
			material = null;
			uniformParam = null;
			DisposeTextureRefs();
		}
		public void GenerateMaterial()
		{
			// The material uses the shader from the parameters and binds the three textures under
			// these shader property names.
			material = new Material (uniformParam.uniformShader);
			material.SetTexture ("_MainTex", colorMap);
			material.SetTexture ("_LookUpTex", lookupTex);
			material.SetTexture ("_TangentTex", tanNormTex);
		}
	}
}

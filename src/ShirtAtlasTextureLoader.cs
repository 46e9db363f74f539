/*
 * Builds a team or opponent shirt texture set from four textures in the GameTextures bundle: mask,
 * colour atlas, normal atlas and lookup. Each load completion stores its texture and advances a
 * shared counter; when all four have arrived, the mask and colours are baked by SoccerBaker with a
 * preset chosen by resource type. After baking, the mask is unloaded, a material is built and the
 * set is passed to the callback. Destroy queries the manager's team and opponent storages to
 * decide which shared textures it may unload, then destroys the baked texture.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShirtAtlasTextureLoader : IResourceLoader {

	/// <summary>
	/// Per-request state: the callback, the two load counters and the set being filled all describe
	/// the most recent Create call.
	/// </summary>
	private Action<object> createComplete;
	private int resourceCount;
	private int resourceLoaded;
	private ShirtAtlasTextureSet textureSet;

	/// <summary>
	/// Called once all four textures are present; the preset name comes from bakingSettings by
	/// resource type, so a type other than 12 or 13 throws KeyNotFoundException.
	/// </summary>
	private void Bake() {
		ShirtBakeParams bakeParams = new ShirtBakeParams(bakingSettings[textureSet.shirtParams.resourceType]);
		bakeParams.mask = textureSet.maskTex;
		bakeParams.atlas = textureSet.atlasColor;
		bakeParams.color0 = textureSet.shirtParams.color0;
		bakeParams.color1 = textureSet.shirtParams.color1;
		bakeParams.color2 = textureSet.shirtParams.color2;

		SoccerBaker.Instance.Bake(bakeParams, OnBakeComplete);
	}

	/// <summary>
	/// Maps resource type ids to bake preset names; it is filled in the constructor.
	/// </summary>
	private Dictionary<int, string> bakingSettings = new Dictionary<int, string>();


	/// <summary>
	/// Result handed to the manager: mainTex is the baked texture, while the colour atlas, normal
	/// atlas and lookup are shared bundle textures.
	/// </summary>
	public class ShirtAtlasTextureSet {
		
		public BakeParams bakeParams;
		public ShirtTextureAtlasLoaderParam shirtParams;
		public Material material;
		public Texture2D mainTex;
		public Texture2D maskTex;
		public Texture2D atlasColor;
		public Texture2D atlasNormal;
		public Texture2D lookupTex;
		
		public ShirtAtlasTextureSet() {
		}

		/// <summary>
		/// Clears references only; maskTex is normally already null because the mask is unloaded
		/// right after baking.
		/// </summary>
		public void DisposeTextureRefs() {
			maskTex = null;
			mainTex = null;
			atlasColor = null;
			atlasNormal = null;
			lookupTex = null;
		}

		~ShirtAtlasTextureSet() {
			bakeParams = null;
			material = null;
			DisposeTextureRefs();
		}

		/// <summary>
		/// The material samples the colour atlas as _MainTex, the lookup as _LookUpTex and the
		/// normal atlas as _TangentTex; the baked mainTex is not bound here.
		/// </summary>
		public void GenerateMaterial() {
			material = new Material(shirtParams.shirtShader);
			material.SetTexture("_MainTex", atlasColor);
			material.SetTexture("_LookUpTex", lookupTex);
			material.SetTexture("_TangentTex", atlasNormal);
		}
	}

	/// <summary>
	/// Team and opponent shirts use different bake presets.
	/// </summary>
	public ShirtAtlasTextureLoader() {
		bakingSettings.Add(FootballResourceManager._TYPE_TEAM_SHIRT_TEXTURE, "teammates_shirt");
		bakingSettings.Add(FootballResourceManager._TYPE_OPPONENT_SHIRT_TEXTURE, "opponents_shirt");
	}

	public void Create(BaseResourceParams baseParams, System.Action<object> onCreateComplete) {
		createComplete = onCreateComplete;
		textureSet = new ShirtAtlasTextureSet();
		textureSet.shirtParams = (ShirtTextureAtlasLoaderParam)baseParams;

		// Counters are reset for each request, since the loader object is reused for every set of
		// its type.
		resourceLoaded = 0;
		resourceCount = 0;

		RL.LoadRequest mask = RL.ResourceLoaderUtils.BuildResourceRequest(textureSet.shirtParams.maskName,
		                                                                  typeof(Texture2D),
		                                                                  ABM.AssetBundlesIds.GameTextures,
		                                                                  false, OnMaskLoadComplete);
		// All four increments happen before any Load call, so resourceCount is already 4 when the
		// first completion arrives; counting between loads would let a texture that completes
		// synchronously match a count of 1 and start the bake early.
		resourceCount++;
		                                                                      
		RL.LoadRequest color = RL.ResourceLoaderUtils.BuildResourceRequest(textureSet.shirtParams.atlasColorName, 
	                                                                   typeof(Texture2D),
	                                                                   ABM.AssetBundlesIds.GameTextures,
	                                                                   false,
	                                                                   OnColorAtlasLoadComplete);
		resourceCount++;

		RL.LoadRequest normal = RL.ResourceLoaderUtils.BuildResourceRequest(textureSet.shirtParams.atlasNormalName,
		                                                                   typeof(Texture2D),
		                                                                   ABM.AssetBundlesIds.GameTextures,
		                                                                   false, 
		                                                                   OnNormalAtlasLoadComplete);
		resourceCount++;

		RL.LoadRequest lookup = RL.ResourceLoaderUtils.BuildResourceRequest(textureSet.shirtParams.lookupName,
		                                                                  typeof(Texture2D),
		                                                                  ABM.AssetBundlesIds.GameTextures,
		                                                                  false, OnLookupLoadComplete);
		resourceCount++;

		// When Load reports AlreadyLoaded, the handler is called directly with the cached texture
		// so the counter still advances for it.
		if (RL.ResourceLoader.Instance.Load(mask) == RL.ResourceLoader.LoadError.AlreadyLoaded) {
			OnMaskLoadComplete(RL.ResourceLoader.Instance.GetResourceByUid(mask.ResourceUid));
		}
		if (RL.ResourceLoader.Instance.Load(color) == RL.ResourceLoader.LoadError.AlreadyLoaded) {
			OnColorAtlasLoadComplete(RL.ResourceLoader.Instance.GetResourceByUid(color.ResourceUid));
		}
		if (RL.ResourceLoader.Instance.Load(normal) == RL.ResourceLoader.LoadError.AlreadyLoaded) {
			OnNormalAtlasLoadComplete(RL.ResourceLoader.Instance.GetResourceByUid(normal.ResourceUid));
		}
		if (RL.ResourceLoader.Instance.Load(lookup) == RL.ResourceLoader.LoadError.AlreadyLoaded) {
			OnLookupLoadComplete(RL.ResourceLoader.Instance.GetResourceByUid(lookup.ResourceUid));
		}
	}

	/// <summary>
	/// Each handler stores one texture with an as-cast, so a resource of the wrong type is stored
	/// as null, and then counts it.
	/// </summary>
	private void OnMaskLoadComplete(UnityEngine.Object resource) {
		textureSet.maskTex = resource as Texture2D;
		CheckLoadFinished();
	}

	private void OnColorAtlasLoadComplete(UnityEngine.Object resource) {
		textureSet.atlasColor = resource as Texture2D;
		CheckLoadFinished();
	}

	private void OnNormalAtlasLoadComplete(UnityEngine.Object resource) {
		textureSet.atlasNormal = resource as Texture2D;
		CheckLoadFinished();
	}

	private void OnLookupLoadComplete(UnityEngine.Object resource) {
		textureSet.lookupTex = resource as Texture2D;
		CheckLoadFinished();
	}

	/// <summary>
	/// Pre-increment comparison: with resourceCount 4, completions 1 to 3 do nothing and the fourth
	/// starts Bake, exactly once per request.
	/// </summary>
	private void CheckLoadFinished() {
		if (++resourceLoaded == resourceCount) {
			Bake();
		}
	}

	/// <summary>
	/// Order matters: the mask is only needed as bake input, so it is unloaded before the material
	/// is built and the set is delivered.
	/// </summary>
	private void OnBakeComplete(BakeParams bakeParams, Texture2D texture) {
		textureSet.bakeParams = bakeParams;
		textureSet.mainTex = texture;
		
		UnloadMask(textureSet);
		
		textureSet.GenerateMaterial();
		createComplete.Invoke(textureSet);
	}

	/// <summary>
	/// Rebuilds the mask's uid from its name and the GameTextures bundle and unloads it.
	/// </summary>
	private void UnloadMask(ShirtAtlasTextureSet textureSet) {
		textureSet.maskTex = null;
		
		string uid = RL.ResourceLoaderUtils.GetResourceUid(textureSet.shirtParams.maskName, ABM.AssetBundlesIds.GameTextures);
		RL.ResourceLoader.Instance.Unload(uid, typeof(Texture2D));
	}

	private void UnloadNormalTan(ShirtAtlasTextureSet textureSet) {
		textureSet.atlasNormal = null;
		
		string uid = RL.ResourceLoaderUtils.GetResourceUid(textureSet.shirtParams.atlasNormalName, ABM.AssetBundlesIds.GameTextures);
		RL.ResourceLoader.Instance.Unload(uid, typeof(Texture2D));
	}

	private void UnloadAtlas(ShirtAtlasTextureSet textureSet) {
		textureSet.atlasColor = null;
		
		string uid = RL.ResourceLoaderUtils.GetResourceUid(textureSet.shirtParams.atlasColorName, ABM.AssetBundlesIds.GameTextures);
		RL.ResourceLoader.Instance.Unload(uid, typeof(Texture2D));
	}

	private void UnloadLookup(ShirtAtlasTextureSet textureSet) {
		textureSet.lookupTex = null;
		
		string uid = RL.ResourceLoaderUtils.GetResourceUid(textureSet.shirtParams.lookupName, ABM.AssetBundlesIds.GameTextures);
		RL.ResourceLoader.Instance.Unload(uid, typeof(Texture2D));
	}

	/// <summary>
	/// Returns true if any other set stored under resType (one with a different unique id) holds a
	/// normal atlas with the same texture name; every stored item is cast to ShirtAtlasTextureSet.
	/// </summary>
	private bool IsSameNormalTanUsed(int resType, string normalName, string setUID) {
		var sets = FootballResourceManager.Instance.Get(resType,
		                                                ResourceManager.SelectOptions.All);
		foreach (ShirtAtlasTextureSet set in sets) {
			if (set.shirtParams.GetUniqueId() != setUID && set.atlasNormal.name == normalName) {
				return true;
			}
		}

		return false;
	}

	public void Destroy (BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, Action onDestroyComplete) {
		// The normal atlas is checked against both shirt types because team and opponent sets can
		// share it.
		ShirtAtlasTextureSet textureSet = instance as ShirtAtlasTextureSet;

		bool normalTanSpaceChange = false;
		normalTanSpaceChange |= IsSameNormalTanUsed(FootballResourceManager._TYPE_TEAM_SHIRT_TEXTURE,
		                                            textureSet.atlasNormal.name, textureSet.shirtParams.GetUniqueId());
		normalTanSpaceChange |= IsSameNormalTanUsed(FootballResourceManager._TYPE_OPPONENT_SHIRT_TEXTURE,
		                                            textureSet.atlasNormal.name, textureSet.shirtParams.GetUniqueId());

		// The normal atlas is unloaded only when no other set refers to it by name.
		if (normalTanSpaceChange == false) {
			UnloadNormalTan(textureSet);
		}

		// A combined count of 1 is treated as this set being the last one, e.g. one team set and
		// no opponent sets; with one of each (2) the colour atlas and lookup stay loaded.
		int resCount = FootballResourceManager.Instance.StorageSize(FootballResourceManager._TYPE_TEAM_SHIRT_TEXTURE);
		resCount += FootballResourceManager.Instance.StorageSize(FootballResourceManager._TYPE_OPPONENT_SHIRT_TEXTURE);
		if (resCount == 1) {
			UnloadAtlas(textureSet);
			UnloadLookup(textureSet);
		}

		// The baked texture is destroyed before the references are dropped, so UnloadUnusedAssets
		// can then free the memory it used.
		if (textureSet.mainTex != null) {
			UnityEngine.Object.Destroy(textureSet.mainTex);
		}
		textureSet.DisposeTextureRefs();
		textureSet = null;
		
		Resources.UnloadUnusedAssets();
		onDestroyComplete.Invoke();
	}

}

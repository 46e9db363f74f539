/*
 * Builds a player shirt or shoe texture set from three GameTextures bundle textures: mask,
 * tangent-space normal and lookup. It counts completions the same way as the atlas loader, bakes
 * the mask with the requested colours, unloads the mask, builds a material from the baked texture
 * and delivers the set. Destroy scans the primary shirt, secondary shirt and shoe storages to
 * decide whether the shared normal texture can be unloaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShirtTextureLoader : IResourceLoader {
		
	/// <summary>
	/// Per-request state for the most recent Create call, read by the load and bake callbacks.
	/// </summary>
	private Action<object> createComplete;
	private int resourceCount;
	private int resourceLoaded;
	private ShirtTextureSet textureSet;
		
	/// <summary>
	/// Unlike the atlas loader, the bake gets only the mask and colours; the preset name comes from
	/// bakingSettings by resource type.
	/// </summary>
	private void Bake() {
		ShirtBakeParams bakeParams = new ShirtBakeParams(bakingSettings[textureSet.shirtParams.resourceType]);
		bakeParams.mask = textureSet.maskTex;
		bakeParams.color0 = textureSet.shirtParams.color0;
		bakeParams.color1 = textureSet.shirtParams.color1;
		bakeParams.color2 = textureSet.shirtParams.color2;

		SoccerBaker.Instance.Bake(bakeParams, OnBakeComplete);
	}

	/// <summary>
	/// Both shirt types map to the "teammates_shirt" preset and shoes map to "player_shoes"; any
	/// other type throws in Bake.
	/// </summary>
	private Dictionary<int, string> bakingSettings = new Dictionary<int, string>();
			
	
	/// <summary>
	/// Result handed to the manager; mainTex is the baked texture, and the normal and lookup
	/// textures are shared bundle assets.
	/// </summary>
	public class ShirtTextureSet {
		
		public BakeParams bakeParams;
		public ShirtTextureLoaderParam shirtParams;
		public Material material;
		public Texture2D mainTex;
		public Texture2D maskTex;
		public Texture2D normalTanSpaceTex;
		public Texture2D lookupTex;
		
		
		public ShirtTextureSet() {
		}
		
		/// <summary>
		/// maskTex is not cleared here because UnloadMask has already nulled it after baking.
		/// </summary>
		public void DisposeTextureRefs() {
			mainTex = null;
			normalTanSpaceTex = null;
			lookupTex = null;
		}
		
		~ShirtTextureSet() {
			bakeParams = null;
			material = null;
			DisposeTextureRefs();
		}
		
		/// <summary>
		/// Binds the baked mainTex as _MainTex, with the lookup and the tangent-space normal as the
		/// other two textures.
		/// </summary>
		public void GenerateMaterial() {
			material = new Material(shirtParams.shirtShader);
			material.SetTexture("_MainTex", mainTex);
			material.SetTexture("_LookUpTex", lookupTex);
			material.SetTexture("_TangentTex", normalTanSpaceTex);
		}
	}
	
	public ShirtTextureLoader() {
		bakingSettings.Add(FootballResourceManager._TYPE_PRIMARY_PLAYER_SHIRT_TEXTURE, "teammates_shirt");
		bakingSettings.Add(FootballResourceManager._TYPE_SECONDARY_PLAYER_SHIRT_TEXTURE, "teammates_shirt");
		bakingSettings.Add(FootballResourceManager._TYPE_PLAYER_SHOES_TEXTURE, "player_shoes");
	}
	
	public void Create(BaseResourceParams baseParams, System.Action<object> onCreateComplete) {
		createComplete = onCreateComplete;
		textureSet = new ShirtTextureSet();
		textureSet.shirtParams = (ShirtTextureLoaderParam)baseParams;
		
		resourceLoaded = 0;
		resourceCount = 0;

		RL.LoadRequest mask = RL.ResourceLoaderUtils.BuildResourceRequest(textureSet.shirtParams.maskName,
		                                                                  typeof(Texture2D),
		                                                                  ABM.AssetBundlesIds.GameTextures,
		                                                                  false,
		                                                                  OnMaskLoadComplete);
		// All three increments come before any Load call, so a texture that completes
		// synchronously cannot trigger the bake before the count reaches 3.
		resourceCount++;
		
		RL.LoadRequest normalTS = RL.ResourceLoaderUtils.BuildResourceRequest(textureSet.shirtParams.normalTanName, 
		                                                                      typeof(Texture2D),
		                                                                      ABM.AssetBundlesIds.GameTextures,
		                                                                      false,
		                                                                      OnNormTSLoadComplete);
		resourceCount++;
		
		RL.LoadRequest lookup = RL.ResourceLoaderUtils.BuildResourceRequest(textureSet.shirtParams.lookupName,
		                                                                    typeof(Texture2D),
		                                                                    ABM.AssetBundlesIds.GameTextures, false,
		                                                                    OnLookupLoadComplete);
		resourceCount++;

		// An AlreadyLoaded result is followed by a direct handler call with the cached texture, so
		// every texture is counted exactly once.
		if (RL.ResourceLoader.Instance.Load(mask) == RL.ResourceLoader.LoadError.AlreadyLoaded) {
			OnMaskLoadComplete(RL.ResourceLoader.Instance.GetResourceByUid(mask.ResourceUid));
		}
		if (RL.ResourceLoader.Instance.Load(normalTS) == RL.ResourceLoader.LoadError.AlreadyLoaded) {
			OnNormTSLoadComplete(RL.ResourceLoader.Instance.GetResourceByUid(normalTS.ResourceUid));
		}
		if (RL.ResourceLoader.Instance.Load(lookup) == RL.ResourceLoader.LoadError.AlreadyLoaded) {
			OnLookupLoadComplete(RL.ResourceLoader.Instance.GetResourceByUid(lookup.ResourceUid));
		}
	}
	
	private void OnMaskLoadComplete(UnityEngine.Object resource) {
		textureSet.maskTex = resource as Texture2D;
		CheckLoadFinished();
	}

	private void OnNormTSLoadComplete(UnityEngine.Object resource) {
		textureSet.normalTanSpaceTex = resource as Texture2D;
		CheckLoadFinished();
	}
	
	private void OnLookupLoadComplete(UnityEngine.Object resource) {
		textureSet.lookupTex = resource as Texture2D;
		CheckLoadFinished();
	}

	/// <summary>
	/// With resourceCount 3, the third completion starts the bake.
	/// </summary>
	private void CheckLoadFinished() {
		if (++resourceLoaded == resourceCount) {
			Bake();
		}
	}

	/// <summary>
	/// The mask is unloaded before the material is built because it is used only as bake input.
	/// </summary>
	private void OnBakeComplete(BakeParams bakeParams, Texture2D texture) {
		textureSet.bakeParams = bakeParams;
		textureSet.mainTex = texture;
		
		UnloadMask(textureSet);
		
		textureSet.GenerateMaterial();
		createComplete.Invoke(textureSet);
	}
	
	private void UnloadMask (ShirtTextureSet textureSet) {
		textureSet.maskTex = null;
		
		string uid = RL.ResourceLoaderUtils.GetResourceUid(textureSet.shirtParams.maskName, ABM.AssetBundlesIds.GameTextures);
		RL.ResourceLoader.Instance.Unload(uid, typeof(Texture2D));
	}
	
	private void UnloadNormalTan (ShirtTextureSet textureSet) {
		textureSet.normalTanSpaceTex = null;
		
		string uid = RL.ResourceLoaderUtils.GetResourceUid(textureSet.shirtParams.normalTanName, ABM.AssetBundlesIds.GameTextures);
		RL.ResourceLoader.Instance.Unload(uid, typeof(Texture2D));
	}

	/// <summary>
	/// True when another set of resType, identified by a different unique id, holds a normal
	/// texture with the same name.
	/// </summary>
	private bool IsSameNormalTanUsed(int resType, string normalName, string setUID) {
		var sets = FootballResourceManager.Instance.Get(resType,
		                                                ResourceManager.SelectOptions.All);
		foreach (ShirtTextureSet set in sets) {
			if (set.shirtParams.GetUniqueId() != setUID && set.normalTanSpaceTex.name == normalName) {
				return true;
			}
		}
		
		return false;
	}
	
	public void Destroy (BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, System.Action onDestroyComplete) {
		ShirtTextureSet textureSet = instance as ShirtTextureSet;
		
		bool normalTanSpaceChange = false;
		// Scans primary shirt, secondary shirt and shoes sets. The normal texture is unloaded only
		// when none of them shares it.
		normalTanSpaceChange |= IsSameNormalTanUsed(FootballResourceManager._TYPE_PRIMARY_PLAYER_SHIRT_TEXTURE,
		                                            textureSet.normalTanSpaceTex.name, textureSet.shirtParams.GetUniqueId());
		normalTanSpaceChange |= IsSameNormalTanUsed(FootballResourceManager._TYPE_SECONDARY_PLAYER_SHIRT_TEXTURE,
		                                            textureSet.normalTanSpaceTex.name, textureSet.shirtParams.GetUniqueId());
		normalTanSpaceChange |= IsSameNormalTanUsed(FootballResourceManager._TYPE_PLAYER_SHOES_TEXTURE,
		                                            textureSet.normalTanSpaceTex.name, textureSet.shirtParams.GetUniqueId());
		if (normalTanSpaceChange == false) {
			UnloadNormalTan(textureSet);
		}
		
		// The baked texture is destroyed unconditionally; the lookup texture is only dereferenced,
		// not unloaded, here.
		UnityEngine.Object.Destroy(textureSet.mainTex);
		textureSet.DisposeTextureRefs();
		textureSet = null;
		
		Resources.UnloadUnusedAssets();
		onDestroyComplete.Invoke();
	}
}

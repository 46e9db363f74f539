/*
 * Bakes a shoe texture from three colours with the "player_shoes" preset and no mask texture, then
 * wraps the result in a ShoesTextureSet for the callback. The set stores only the baked texture;
 * its object-space normal, tangent and lookup textures are fetched from SoccerBaker on every
 * property read. Destroy destroys the baked texture and asks Unity to unload unused assets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShoesTextureLoader : IResourceLoader {

	private Action<object> onCreateComplete;
	private ShoesTextureLoaderParam parms;
	/// <summary>
	/// Holds only the shoes type, so Create throws KeyNotFoundException for any other resourceType.
	/// </summary>
	private Dictionary<int, string> bakingSettings = new Dictionary<int, string>();

	public class ShoesTextureSet {
		
		public BakeParams bakeParams;
		public ShoesTextureLoaderParam shoesParams;
		public Texture2D mainTex;
		
		public ShoesTextureSet() {
		}

		/// <summary>
		/// Not cached: every read asks SoccerBaker again, so these textures are owned by the baker
		/// and are not released by this set.
		/// </summary>
		public Texture2D objectTex {
			get { return SoccerBaker.Instance.GetShoesObjectSpaceNormal(); }
		}

		public Texture2D tangentTex {
			// The normal texture is chosen by the request's maskIndex.
			get { return SoccerBaker.Instance.GetNormalTexture(shoesParams.maskIndex); }
		}

		public Texture2D lookupTex {
			get { return SoccerBaker.Instance.GetLookupTexture(); }
		}
		
		public void DisposeTextureRefs() {
			mainTex = null;
		}
		
		~ShoesTextureSet() {
			DisposeTextureRefs();
			bakeParams = null;
		}
	}
	
	public ShoesTextureLoader() {
		bakingSettings.Add(FootballResourceManager._TYPE_PLAYER_SHOES_TEXTURE, "player_shoes");
	}

	public void Create(BaseResourceParams baseParams, System.Action<object> onCreateComplete) {
		this.onCreateComplete = onCreateComplete;
		parms = (ShoesTextureLoaderParam)baseParams;

		// The preset is looked up with baseParams.resourceType, and no mask is set on the bake
		// parameters.
		ShirtBakeParams bakeParams = new ShirtBakeParams(bakingSettings[baseParams.resourceType]);
		bakeParams.color0 = parms.color0;
		bakeParams.color1 = parms.color1;
		bakeParams.color2 = parms.color2;
		
		SoccerBaker.Instance.Bake(bakeParams, OnBakeComplete);
	}

	private void OnBakeComplete(BakeParams bakeParams, Texture2D texture) {
		ShoesTextureSet set = new ShoesTextureSet();
		set.bakeParams = bakeParams;
		set.shoesParams = parms;
		set.mainTex = texture;
		
		onCreateComplete.Invoke(set);
	}
	
	public void Destroy(BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, System.Action onDestroyComplete) {
		ShoesTextureSet textureSet = instance as ShoesTextureSet;
		
		// Only the baked texture is destroyed; the textures exposed by the properties belong to
		// SoccerBaker and are left alone.
		UnityEngine.Object.Destroy(textureSet.mainTex);

		textureSet.DisposeTextureRefs();
		textureSet = null;
		
		Resources.UnloadUnusedAssets();
		onDestroyComplete.Invoke();
	}
}

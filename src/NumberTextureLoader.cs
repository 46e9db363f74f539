/*
 * Produces a shirt-number texture by asking SoccerBaker to bake the requested name, number and
 * colours with the "shirt_number" preset. The baked texture is wrapped, together with the bake and
 * request parameters, in a NumberTextureSet that goes to the callback; Destroy destroys that
 * texture and asks Unity to unload unused assets.
 */
using UnityEngine;

public class NumberTextureLoader : IResourceLoader {

	private System.Action<object> onCreateComplete;
	private NumberTextureLoaderParam parms;

	/// <summary>
	/// Result handed to the manager; mainTex is the baked texture and is owned by this set until
	/// Destroy.
	/// </summary>
	public class NumberTextureSet {

		public BakeParams bakeParams;
		public NumberTextureLoaderParam numberParams;
		public Texture2D mainTex;

		public NumberTextureSet() {
		}

		/// <summary>
		/// Only drops the reference; destroying the texture itself is done in
		/// NumberTextureLoader.Destroy.
		/// </summary>
		public void DisposeTextureRefs() {
			mainTex = null;

		}

		~NumberTextureSet() {
			DisposeTextureRefs();
			bakeParams = null;
		}
	}

	public NumberTextureLoader() {
	}


	public void Create(BaseResourceParams baseParams, System.Action<object> onCreateComplete) {
		this.onCreateComplete = onCreateComplete;
		// The parameters are stored so OnBakeComplete can attach them to the result set.
		parms = (NumberTextureLoaderParam)baseParams;

		NameBakeParams bakeParams = new NameBakeParams("shirt_number");
		bakeParams.name = parms.name;
		bakeParams.number = parms.number;
		bakeParams.fontColor = parms.fontColor;
		bakeParams.outlineColor = parms.outlineColor;
		bakeParams.backgroundColor = parms.backgroundColor;

		SoccerBaker.Instance.Bake(bakeParams, OnBakeComplete);
	}

	/// <summary>
	/// Runs when the bake finishes and attaches the baked texture and the parameters from the
	/// latest Create.
	/// </summary>
	private void OnBakeComplete(BakeParams bakeParams, Texture2D texture) {
		NumberTextureSet set = new NumberTextureSet();
		set.bakeParams = bakeParams;
		set.numberParams = parms;
		set.mainTex = texture;

		onCreateComplete.Invoke(set);
	}

	public void Destroy(BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, System.Action onDestroyComplete) {
		NumberTextureSet resourceSet = instance as NumberTextureSet;
		// The texture is destroyed before the references are cleared, so UnloadUnusedAssets
		// afterwards can release what it used.
		Object.Destroy(resourceSet.mainTex);

		resourceSet.DisposeTextureRefs();
		resourceSet = null;

		Resources.UnloadUnusedAssets();
		onDestroyComplete.Invoke();
	}

}

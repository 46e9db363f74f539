/*
 * Loads a hair preset asset by its prefab path, tags it with the preset name, initialises it and
 * hands it to the manager's completion callback; Destroy unloads the asset by a resource uid.
 */
using UnityEngine;

public class HairSetLoader : IResourceLoader {

	private System.Action<object> createComplete;
	private HairSetLoaderParam hairSetParam;

	public HairSetLoader() {
	}

	public void Create (BaseResourceParams baseParams, System.Action<object> onCreateComplete) {
		// The callback and parameters are kept in fields because OnSetLoadComplete runs later and
		// needs both.
		createComplete = onCreateComplete;
		hairSetParam = (HairSetLoaderParam)baseParams;

		RL.LoadRequest loadRequest = RL.ResourceLoaderUtils.BuildResourceRequest(hairSetParam.HairSetPrefabPath,
		                                                                          OnSetLoadComplete);
		RL.ResourceLoader.Instance.Load(loadRequest, RL.ResourceLoader.LoadOptions.None);
	}

	/// <summary>
	/// Casts the loaded object to PlayerHairPresets, so the asset at HairSetPrefabPath must be of
	/// that type; Init runs only after id has been set.
	/// </summary>
	private void OnSetLoadComplete(Object hairSet) {
		(hairSet as PlayerHairPresets).id = hairSetParam.HairSetPrefabName;
		(hairSet as PlayerHairPresets).Init();
		createComplete.Invoke(hairSet);
	}

	/// <summary>
	/// Builds the uid from the HairSetPrefabPath of a newly constructed HairSetLoaderParam with
	/// LoadOptions.None, unloads it as a ScriptableObject, then reports completion synchronously.
	/// </summary>
	public void Destroy (BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, System.Action onDestroyComplete) {
		instance = null;
		HairSetLoaderParam parms = new HairSetLoaderParam();
		string uid = RL.ResourceLoaderUtils.GetResourceUid(parms.HairSetPrefabPath, RL.ResourceLoader.LoadOptions.None);
		RL.ResourceLoader.Instance.Unload (uid, typeof(ScriptableObject));
		onDestroyComplete.Invoke();
	}

}

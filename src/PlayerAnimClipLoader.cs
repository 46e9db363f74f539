/*
 * Loads an animation clip by clip id from the named asset bundle and registers it in
 * AnimationLibrary under that id before passing it to the callback. Destroy removes the clip from
 * the library, then destroys it.
 */
using UnityEngine;

public class PlayerAnimClipLoader : IResourceLoader {

	private System.Action<object> onCreateComplete;
	private PlayerAnimClipLoaderParam loadParam;

	public PlayerAnimClipLoader() {

	}

	public void Create(BaseResourceParams baseParams, System.Action<object> onCreateComplete) {
		this.onCreateComplete = onCreateComplete;
		this.loadParam = (PlayerAnimClipLoaderParam)baseParams;

		// The clip id doubles as the asset name inside the bundle given by assetBundleId; the
		// requested type is the generic Object.
		RL.LoadRequest loadRequest = RL.ResourceLoaderUtils.BuildResourceRequest(loadParam.clipId,
		                                                                         typeof(Object),
		                                                                         loadParam.assetBundleId,
		                                                                         false,
		                                                                         OnLoadComplete);
		RL.ResourceLoader.Instance.Load(loadRequest, RL.ResourceLoader.LoadOptions.None);
	}

	/// <summary>
	/// A null result is still forwarded to the callback, so callers receive null for a missing
	/// clip; only non-null clips are added to the library.
	/// </summary>
	private void OnLoadComplete(Object clip) {
		if (clip != null) {
			AnimationLibrary.Instance.AddClip(loadParam.clipId, clip as AnimationClip);
		}
		onCreateComplete.Invoke(clip);
	}

	public void Destroy (BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, System.Action onDestroyComplete) {
		// Removal from the library comes before destruction so the library never holds a destroyed
		// clip.
		AnimationLibrary.Instance.RemoveClip(instance as AnimationClip);
		Object.Destroy(instance as AnimationClip);
		instance = null;
		onDestroyComplete.Invoke();
	}
}

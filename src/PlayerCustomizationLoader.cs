/*
 * Implements the loader interface with Create and Destroy bodies that do no work and invoke
 * neither callback passed to them.
 */
using UnityEngine;

public class PlayerCustomizationLoader : IResourceLoader {

	public PlayerCustomizationLoader() {
	}

	public void Create (BaseResourceParams baseParams, System.Action<object> onCreateComplete) {
	}

	public void Destroy (BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, System.Action onDestroyComplete) {
	}

}

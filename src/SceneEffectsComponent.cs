/*
 * Camera component that picks one of its SceneEffects assets by asset name and binds that asset's
 * effects to this camera.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SceneEffectsComponent : MonoBehaviour
{
	[SerializeField]
	private SceneEffects[] sceneEffectsRef;
	
	public CamerasManager sceneCamerasManagerRef;
	
	private SceneEffectsSettingViewer sceneEffectsSettingViewer;
	
	#region Properties
	private SceneEffects selected;	
	public SceneEffects Selected
	{
		get
		{ 
			return selected; 
		}
	}
	#endregion

	public void SetupSceneEffects (string id)
	{	
		selected = null;
		// There is no break, so if several assets share the name, the last one wins; with no
		// match, Selected stays null and nothing is set up.
		for (int i = 0; i < sceneEffectsRef.Length; i++) {
			if (sceneEffectsRef [i].name == id)
				selected = sceneEffectsRef [i];
		}
	
		if (selected != null) {
						selected.Setup (camera);
		}
	}
}

/*
 * Component holding references to a SceneEffects asset and a CamerasManager, with no behaviour of
 * its own.
 */
using UnityEngine;

public class SceneEffectsSettingViewer : MonoBehaviour
{
	public SceneEffects sceneEffectsToView;
	public CamerasManager sceneCamerasManager;
}

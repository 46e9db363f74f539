/*
 * Asset holding the camera entries that ActionKinematicComponent loads in CamerasInit.
 */
using UnityEngine;

using GameplayCamera;
		
public class ActionKinematicComponentContainerSettings : ScriptableObject
{
	public ActionKinematicComponent.KinematicInfoAndProbability[] settings;
}

using UnityEngine;

using GameplayCamera;
using GameplayCamera.GameplayTransformations;
using GameplayCamera.GameplayTransformations.TransformationAnimations;
using GameplayCamera.GameplayTransformations.TransformationAnimations.AnimationCurves;
		
/// <summary>
/// Asset listing the kinematic camera entries that ActionKinematicComponent loads when it starts.
/// </summary>
public class ActionKinematicComponentContainerSettings : ScriptableObject
{
	public ActionKinematicComponent.KinematicInfoAndProbability[] settings;
}

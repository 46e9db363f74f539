/*
 * ScriptableObject holding the settings for a win scene: an effect ID, animation clips and wrap
 * modes for the player, keeper and mates, a camera clip, particle prefabs with a list for their
 * instances, and cup data.
 */
using UnityEngine;
using System.Collections.Generic;

using GameLogic;

public class WonAnimSettingParam : ScriptableObject
{
	public string sceneEffectID;
	
	public AnimationClip[] mateAnimations;
	public AnimationClip keeperAnimation;
	public AnimationClip playerAnimation;

	public WrapMode playerWrapMode;
	public WrapMode keeperWrapMode;
	public WrapMode[] mateWrapMode;

    public AnimationClip cameraAnim;

	public GameObject[] particles;

	public List<GameObject> particlesInstnce;

	public WonCupSettingParam.CupAnimData cupData;

	public static WonAnimSettingParam Create()
	{
		return ScriptableObject.CreateInstance<WonAnimSettingParam>();
	}

}

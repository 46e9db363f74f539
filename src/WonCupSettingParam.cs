/*
 * Command parameter pointing to a win scene's settings; its serializable CupAnimData records the
 * hand holding the cup, a prefab and an instance.
 */
using System;
using UnityEngine;

public class WonCupSettingParam : BaseCommandParam
{
	public enum Hand
	{
		Left,
		Right
	}

	[Serializable]
	public class CupAnimData
	{
		public Hand playerHand;
		public GameObject prefab;
		public GameObject instance;
	}

    
	public WonAnimSettingParam wonCupSceneSettings;

	public WonCupSettingParam()
    {
        
    }

    public static WonCupSettingParam Create()
    {
        return ScriptableObject.CreateInstance<WonCupSettingParam>();
    }

}

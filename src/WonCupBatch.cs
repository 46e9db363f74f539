/*
 * The string indexer loads a WonAnimSettingParam from Resources under WonChampsParam/, using the
 * Param of the first settingList entry whose Id matches.
 */
using UnityEngine;
using System;
using AI;

[Serializable]
public class WonCupBatch : BaseCommandsBatch
{

	[SerializeField] public WonCupSettingParam wonCupParameters;
	
	[SerializeField]	private SceneWonSettings[] settingList;
	
	private const string pathWonRes = "WonChampsParam/";
	
	public WonAnimSettingParam this[string id]
	{
        get
        {
			string param = null;
			for(int i = 0; i < settingList.Length; i++)
			{
				if (settingList[i].Id == id)
				{
					param = settingList[i].Param;
					break;
				}
			}
			return Resources.Load<WonAnimSettingParam>(pathWonRes + param);
		}
		
	}
	

	
}

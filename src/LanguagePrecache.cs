/*
 * Asks the resource loader for four language text assets: English, the system language, and the
 * commentary set for each. It calls the given callback once the number of pending loads falls back
 * to zero.
 */
using UnityEngine;
using ABM;

public class LanguagePrecache {
	
	System.Action onFinished;
	
	int dictLoadCount = 0;
	
	#region Constructor

	public LanguagePrecache () 
	{
		
	}
	#endregion
	
	#region Public methods
	
	/// <summary>
	/// Precache specific dict and commentary dict
	/// </summary>
	public void Precache(System.Action finished)
	{
		dictLoadCount = 0;
		
		onFinished = finished;
		string lang = StaticConf.Language.systemLanguage;
		string defaultLang = "English";
		
		Load(defaultLang);
		Load("Commentary."+defaultLang);
		Load(lang);
		Load("Commentary."+lang);
	}
	
	private void Load(string dictName)
	{
		// The counter tracks requests rather than distinct names, so when the system language is
		// English all four callbacks are still awaited.
		dictLoadCount++;
		RL.LoadRequest loadRequest = RL.ResourceLoaderUtils.BuildResourceRequest(dictName, 
			typeof(UnityEngine.TextAsset), AssetBundlesIds.Languages, 
			false, OnLoadComplete);
		
		RL.ResourceLoader.Instance.Load(loadRequest, 0);
		
	}
	
	private void OnLoadComplete(Object langDict)
	{
		dictLoadCount--;
		if(dictLoadCount <=0 && onFinished!=null)
		{
			onFinished();
		}
		
	}
	
	#endregion
}

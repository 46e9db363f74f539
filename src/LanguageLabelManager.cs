using UnityEngine;
using System.Collections.Generic;
using RL;
using Utils;

/// <summary>
/// Lazily created singleton; labels load once and stay in a static dictionary.
/// </summary>
public class LanguageLabelManager
{
	private const string msg = "message";
	
	public static string mFileName { get; private set; }
	public static string mFileNameAndPath { get; private set; }
	
	private static LanguageLabelManager mInstance;
	private static Dictionary<string, string> mLabelLanguagEntry;
	
	#region CORE
	private LanguageLabelManager(){}
	
	~LanguageLabelManager()
	{
		mFileNameAndPath = null;
		
		if (mLabelLanguagEntry != null)
		{
			mLabelLanguagEntry.Clear();
			mLabelLanguagEntry = null;
		}
	}
	
	/// <summary>
	/// Return an instance of this class
	/// </summary>
	public static LanguageLabelManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new LanguageLabelManager();
		}
		
		return mInstance;
	}
	#endregion
	
	#region PUBLIC METHODS
	/// <summary>
	/// Load the labels of the system language, falling back to the default language.
	/// </summary>
	public void Load()
	{
		// Loads only once; later calls keep the first language even if the system language
		// changes.
		if (mLabelLanguagEntry == null)
		{
			mFileName = StaticConf.Language.systemLanguage;
			mFileNameAndPath = Language.Append("Conf/LanguageLabels/", string.Empty);
			mLabelLanguagEntry = new Dictionary<string, string>();
			
			TextAsset textAsset = ResourceLoader.Instance.GetResourceByUid(ResourceLoaderUtils.GetResourceUid(mFileName, ABM.AssetBundlesIds.Languages)) as TextAsset;
			if (textAsset == null)
			{
				// Falls back to English when the system language has no asset.
				textAsset = ResourceLoader.Instance.GetResourceByUid(ResourceLoaderUtils.GetResourceUid("English", ABM.AssetBundlesIds.Languages)) as TextAsset;
			}
			
			Dictionary<string, object> dict = MiniJSON.Json.Deserialize(textAsset.text) as Dictionary<string, object>;
			
			// Insert key and value
			Dictionary<string, object> subDict;
			foreach(KeyValuePair<string, object> entry in dict)
			{
				subDict = entry.Value as Dictionary<string, object>;
				// Each JSON entry must be an object with a "message" field; a duplicate key
				// throws.
				mLabelLanguagEntry.Add(entry.Key, subDict[msg] as string);
				subDict.Clear();
			}
			subDict = null;
			
			dict.Clear();
			dict = null;
			textAsset = null;

		}
	}
	
	public Dictionary<string, string>.KeyCollection GetKeys()
	{
		return LanguageLabelManager.mLabelLanguagEntry.Keys;
	}
	
	/// <summary>
	/// The data loaded is correct?
	/// </summary>
	/// <returns> <c>true</c> if the data have been loaded otherwise, <c>false</c></returns>
	public bool IsValid()
	{
		// Count is never negative, so this only checks that Load has run.
		return (mLabelLanguagEntry != null) && !(mLabelLanguagEntry.Count < 0);
	}
	
	/// <summary>
	/// Getter that return the number of labels loaded
	/// </summary>
	public int Count
	{
		get { return LanguageLabelManager.mLabelLanguagEntry.Count; }
	}
	
	public string GetText(string iId)
	{
		string label = string.Empty;
		
		if (iId != null)
		{
			if (mLabelLanguagEntry != null && mLabelLanguagEntry.ContainsKey(iId))
			{
				label = mLabelLanguagEntry[iId];
			}
			else
			{
				// Unknown ids are returned as-is, and a null id gives an empty string.
				label = iId;
			}
		}
		
		return label;
	}
	
	public string this[string iId]
	{
		get { return this.GetText(iId); }
	}
	#endregion
}

using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

/// <summary>
/// Singleton class managing tags. It allows to manage the addition and replacement of tags in texts.
/// It process exclusively languages setted by LanguageLabelManager.
/// If you use LanguageTagManager.Instance().GetText, you get language with tags setted instead of LanguageLabelManager.Instance().GetText that
/// just returns a language without tags changed or added.
/// </summary>
public class LanguageTagManager
{
	/// <summary>
	/// Lazily created singleton that swaps tag names in a label for their loaded values.
	/// </summary>
	private static LanguageTagManager mInstance;
	
	private void LoadTag(string tag)
	{
		TagLoader.Load(tag, ref mLabelTagEntry, ref avaibleTagsList.tags);
	}
	
	private void LoadTags(List<string> tags)
	{
		TagLoader.Load(tags.ToArray(), ref mLabelTagEntry, ref avaibleTagsList.tags);
	}
	
	private void UnloadTags()
	{
		if (mLabelTagEntry != null)
		{
			mLabelTagEntry.Clear();
		}
	}
	
	public TagsList avaibleTagsList = null;
	/* In order to keep organized all tags from all languages, a dictionary has been created.
	 * Because a tag can appear in various languages, the key is a combination of Tag and language (tag + _ + language).*/
	private static Dictionary<string,string> mLabelTagEntry;
	
	#region CORE
	private LanguageTagManager() 
	{
		// Loaded from Resources, not from asset bundles like the labels.
		string tagPathFile = "LanguageTags" + Path.AltDirectorySeparatorChar + "TagsList";
		avaibleTagsList = Resources.Load<TagsList>(tagPathFile);
		mLabelTagEntry = new Dictionary<string, string>();
	}
	
	~LanguageTagManager()
	{
		avaibleTagsList = null;
		if (mLabelTagEntry != null)
		{
			mLabelTagEntry.Clear();
			mLabelTagEntry = null;
		}
	}
	
	/// <summary>
	/// Return an instance of this class
	/// </summary>
	public static LanguageTagManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new LanguageTagManager();
		}
		
		return mInstance;
	}
	#endregion
	
	/// <summary>
	/// Allows to replace all the tags in the labels selected.
	/// </summary>
	/// <returns>The text with the tags changed.</returns>
	/// <param name="iId">Label to replace the tags.</param>
	public string GetText(string iId)
	{
		iId = LanguageLabelManager.Instance().GetText(iId);
		
		string originalText = iId;
		List<string> tagsToAdd = new List<string>();
		
		
		// Plain substring search; every tag found in the text is loaded for this call only.
		for (int i= 0; i < avaibleTagsList.tags.Length; i++)
		{
			if(iId.Contains(avaibleTagsList.tags[i]))
			{
				tagsToAdd.Add(avaibleTagsList.tags[i]);
			}
		}
		
		if(tagsToAdd.Count > 0)
		{
			LoadTags(tagsToAdd);
			for (int i = 0; i < tagsToAdd.Count; i++)
			{
				if (iId != null)
				{
					if(mLabelTagEntry.ContainsKey(tagsToAdd[i]))
					{
						iId = iId.Replace(tagsToAdd[i], mLabelTagEntry[tagsToAdd[i]]);
					}
				}
			}
			
			originalText = iId;
			// Tag values are dropped after each call, so every GetText reloads what it needs.
			UnloadTags();
		}
		
		
		return originalText;
	}
}

/*
 * Named bundle of one EffectsContainer and its presets, which are kept with a parallel id list.
 * SetParamsForEffects applies the preset with a given id and remembers its index.
 * SaveParamsForEffects writes the effects' current state back into that preset. Setup must bind a
 * camera first, since the effects attach their components in Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GraphicsEffects;

public class SceneEffects : ScriptableObject
{
	[SerializeField]
	private EffectsContainer container;

	[SerializeField]
	private List<int> settingsID = new List<int>();
	[SerializeField]
	private List<ContainerSettings> settings = new List<ContainerSettings>();
	/// <summary>
	/// Index of the last applied preset, −1 until one is applied; Clear and RemoveAt do not reset
	/// it.
	/// </summary>
	private int currentSettingSettedName = -1;
	
	public static SceneEffects Create()
	{
		return ScriptableObject.CreateInstance<SceneEffects>();
	}	
	
	public EffectsContainer Container
	{
		get
		{
			return container;
		}
		set
		{
			container = value;
		}
	}
	
	public string ContainerName
	{
		get
		{
			return container.name;
		}
	}
	
	public int CurrentSettingIndex
	{
		get
		{
			return currentSettingSettedName;
		}
	}
	
	public ContainerSettings this[int id]
	{
		get
		{
			// An unknown id gives index −1, and the list indexer throws.
			return settings[settingsID.IndexOf(id)];
		}
	}
	
	public void SetEffect(bool iOnOff)
	{
		container.SetEffects(iOnOff);
	}
	
	public void Setup(Camera camera)
	{
		container.Init(camera);
	}
	
	public EffectType GetEffectsTypeByID<EffectType>(int iID) where EffectType : Effect
	{
		return container.GetEffectsTypeByID<EffectType>(iID);
	}
	
	public int Count
	{
		get
		{
			return settings.Count;
		}
	}
	
	public void Clear()
	{
		settingsID.Clear();
		settings.Clear();
	}
	
	public ContainerSettings[] GetAllContainerSettings()
	{
		return settings.ToArray();
	}
	
	public string[] GetAllContainerSettingsName()
	{
		string[] names = new string[settings.Count];
		for(int i = 0; i < names.Length; i ++)
		{
			names[i] = settings[i].name;
		}		
		return names;
	}
	
	public void Add(ContainerSettings elem)
	{
		// Nothing checks for duplicates: a second preset with the same id is stored, but lookups
		// by id find the first.
		settingsID.Add(elem.ID);
		settings.Add(elem);
	}
	
	public void RemoveAt(int index)
	{
		settingsID.RemoveAt(index);
		settings.RemoveAt(index);
	}
	
	public bool Contains(ContainerSettings setting)
	{
		bool exist = false;
		// Scans every id without stopping early; the result is true if any id matches.
		foreach(int i in settingsID)
		{
			if(i == setting.ID)
				exist = true;
		}
		return exist;
	}
	
	public void SetParamsForEffects(int iSettingID)
	{
		// An unknown id throws here, before any index is recorded.
		container.SetSetting(settings[settingsID.IndexOf(iSettingID)]);
		currentSettingSettedName = settingsID.IndexOf(iSettingID);
	}
	
	public void SaveParamsForEffects(int iSettingID)
	{
		container.SaveSetting(settings[settingsID.IndexOf(iSettingID)]);
	}
}

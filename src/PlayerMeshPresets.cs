/*
 * A ScriptableObject holding MeshPreset entries and choosing one by id, at random within an index
 * range, or in sequence. Init is an empty hook for subclasses.
 */
using UnityEngine;
using System;

public class PlayerMeshPresets : ScriptableObject
{
	public enum SelectMode
	{
		SequentialMode = 0,
		RandomMode = 1
	}

	[HideInInspector]
	public string id;
	public MeshPreset[] presets;

	[System.NonSerialized]
	private int counter = 0;
	
	virtual public void Init()
	{
	}
	
	public Preset GetPresetById<Preset>(string id) where Preset:MeshPreset
	{
		for (int i = 0; i < presets.Length; i++)
		{
			if (presets[i].id == id)
			{
				return (Preset)presets[i];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Random mode covers the whole array.
	/// </summary>
	public Preset GetPreset<Preset>(SelectMode mode) where Preset:MeshPreset
	{
		if (mode == SelectMode.RandomMode)
		{
			return this.GetPreset<Preset>(0, presets.Length - 1);
		}
		else
		{
			return this.GetSequentialPreset<Preset>();
		}
	}
	
	private Preset GetSequentialPreset<Preset>() where Preset:MeshPreset
	{
		// The counter is raised before use, so from 0 the sequence for three presets is 1, 2, 0, 1
		// and so on.
		return (Preset)presets[(++counter) % presets.Length];
	}

	public Preset GetPreset<Preset>(int min, int max) where Preset:MeshPreset
	{
		// Random.Range with ints excludes max, so the +1 makes max inclusive.
		return (Preset)presets[UnityEngine.Random.Range(min, max + 1)];
	}
	
	public void SetSequenceStart(int startCounter)
	{
		// Capped at the last index; no lower limit is applied.
		counter = UnityEngine.Mathf.Min(presets.Length - 1, startCounter);
	}
}

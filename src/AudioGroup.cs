/*
 * Holds a named volume and mute state for a list of AudioSourcePlus objects and pushes each change
 * to them: setting Volume calls GroupVolumeUpdated on every source, and setting Muted calls Mute
 * or Unmute(true) on each source before storing the flag. Only sources registered with AddSource
 * are updated.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioGroup
{
	public readonly string id;
	/// <summary>
	/// A source added twice is held twice and updated twice; RemoveSource removes only its first
	/// occurrence.
	/// </summary>
	private IList<AudioSourcePlus> sources = new List<AudioSourcePlus>();

	private float _volume;
	private bool _mute;


	public AudioGroup(string id, float volume = 1.0f, bool mute = false)
	{
		this.id = id;
		_volume = volume;
		_mute = mute;
	}

	public float Volume
	{
		get { return _volume; }
		set
		{
			_volume = value;
			for (int i = 0; i < sources.Count; ++i)
			{
				AudioSourcePlus source = sources[i];
				source.GroupVolumeUpdated();
			}
		}
	}

	public bool Muted
	{
		get { return _mute; }
		set
		{
			for (int i = 0; i < sources.Count; ++i)
			{
				AudioSourcePlus source = sources[i];
				if (value)
					source.Mute();
				else
					source.Unmute(true);
			}
			_mute = value;
		}
	}

	public void Mute()
	{
		Muted = true;
	}

	public void Unmute()
	{
		Muted = false;
	}

	public void AddSource(AudioSourcePlus source)
	{
		sources.Add(source);
	}

	public void RemoveSource(AudioSourcePlus source)
	{
		sources.Remove(source);
	}
}

/*
 * A lazily created singleton that keeps AnimationClips in a dictionary keyed by id, with add,
 * lookup, list and remove operations.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationLibrary
{
	private static AnimationLibrary instance = null;

	public static AnimationLibrary Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AnimationLibrary();
			}

			return instance;
		}
	}

	private Dictionary<string, AnimationClip> clips;

	private AnimationLibrary()
	{
		clips = new Dictionary<string, AnimationClip>();
	}

	public string[] GetAllClipsName()
	{
		// Returns a fixed one-element array, independent of the stored clips.
		return new string[]{ "LodA_Turn60_LR" };
	}

	public AnimationClip[] GetAllClips()
	{
		// The array is sized to the current count and filled in dictionary enumeration order.
		AnimationClip[] allClips = new AnimationClip[clips.Count];
		int i = 0;
		foreach(KeyValuePair<string, AnimationClip> pair in clips)
		{
			allClips[i] = pair.Value;
			i++;
		}

		return allClips;
	}

	public AnimationClip GetClip(string clipId)
	{
		// Throws KeyNotFoundException for an unknown id.
		return clips[clipId];
	}

	public void AddClip(string clipId, AnimationClip clip)
	{
		// Throws ArgumentException if the id is already present.
		clips.Add(clipId, clip);
	}

	public void RemoveClip(string clipId)
	{
		if (clips.ContainsKey(clipId))
		{
			clips.Remove(clipId);
		}
	}

	public void RemoveClip(AnimationClip clip)
	{
		// Only the first entry holding this clip is removed; other ids mapped to the same clip
		// stay.
		Dictionary<string, AnimationClip>.Enumerator e = clips.GetEnumerator();
		string key = string.Empty;
		while (e.MoveNext())
		{
			if (clip == e.Current.Value)
			{
				key = e.Current.Key;
				break;
			}
		}
		e.Dispose();

		RemoveClip(key);
	}
}

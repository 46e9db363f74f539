/*
 * A single shared manager that keeps the AudioGroup list and wraps Unity AudioSource components in
 * AudioSourcePlus objects. The static constructor calls Init, so the group list exists before any
 * caller can reach Instance. ExtendAudioSource copies settings from an AudioDefinition onto the
 * Unity source and builds the wrapper. Play and PlayLoop add a fresh AudioSource to the target,
 * pass it through ExtendAudioSource and start playback at once. Groups are found by a linear
 * search on id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public sealed class AudioManager
{
	#region Singleton 

	private static readonly AudioManager instance = new AudioManager();

	static AudioManager()
	{
		instance.Init();
	}

	#endregion

	#region private members

	private AudioManager()
	{
	}

	private List<AudioGroup> audioGroups;

	private int fadingSamples;
	#endregion


	#region properties

	public static bool DebugVolumesSupported
	{
		get
		{
			return false;
		}
	}

	public static AudioManager Instance
	{
		get { return instance; }
	}

	#endregion


	#region public methods
	public List<AudioGroup> GetAudioGroups()
	{
		// Returns a copy, so callers cannot add or remove groups in the manager's own list.
		return new List<AudioGroup>(audioGroups);
	}

	private void Init()
	{
		audioGroups = new List<AudioGroup>();
	}

	public AudioSourcePlus ExtendAudioSource(AudioSource source, AudioDefinition parameters)
	{
		// Turning off playOnAwake keeps the source silent until Play is called.
		source.playOnAwake = false;
		source.loop = parameters.loop;

		return new AudioSourcePlus(source, parameters.id, parameters.audioGroupId) { VolumeOffset = parameters.volumeOffset };
	}

	public AudioGroup GetOrCreateAudioGroup(string id)
	{
		// Looking up first means repeated calls with the same id return the same group.
		AudioGroup audioGroup = GetAudioGroup(id);
		if (audioGroup == null)
			audioGroup = CreateNewAduioGroup(id);
		return audioGroup;
	}

	public AudioGroup GetAudioGroup(string id)
	{
		for (int i = 0; i < audioGroups.Count; ++i)
		{
			AudioGroup group = audioGroups[i];
			if (group.id == id)
				return group;
		}
		return null;
	}

	/// <summary>
	/// Adds without checking for an existing id; with a duplicate id, GetAudioGroup keeps returning
	/// the earlier group because it stops at the first match.
	/// </summary>
	public AudioGroup CreateNewAduioGroup(string audioGroupId, float volume = 1.0f, bool mute = false)
	{
		AudioGroup newAudioGroup = new AudioGroup(audioGroupId, volume, mute);
		audioGroups.Add(newAudioGroup);
		return newAudioGroup;
	}

	/// <summary>
	/// Adds a new AudioSource component to target on every call. A null groupId falls back to the
	/// "TempLoop" group.
	/// </summary>
	public AudioSourcePlus PlayLoop(AudioClip clip, string groupId, GameObject target)
	{
		AudioSource newSource = target.AddComponent<AudioSource>();
		AudioDefinition definition = new AudioDefinition() {
			volumeOffset = 0,
			loop = true,
			id = string.Empty,
			audioGroupId = (groupId == null) ? "TempLoop" :groupId
		};
		AudioSourcePlus cahnnelSourcePlus = ExtendAudioSource(newSource, definition);
		cahnnelSourcePlus.Loop = true;
		cahnnelSourcePlus.Clip = clip;
		cahnnelSourcePlus.Play ();
		return cahnnelSourcePlus;
	}

	public AudioSourcePlus Play(AudioClip clip, GameObject target)
	{
		AudioSource newSource = target.AddComponent<AudioSource>();
		AudioDefinition definition = new AudioDefinition() {
			volumeOffset = 0,
			loop = false,
			id = string.Empty,
			audioGroupId = "TempLoop"
		};
		AudioSourcePlus cahnnelSourcePlus = ExtendAudioSource(newSource, definition);
		cahnnelSourcePlus.Loop = false;
		cahnnelSourcePlus.Clip = clip;
		cahnnelSourcePlus.Play ();
		return cahnnelSourcePlus;
	}


	// simple func static
	public static float LinearOffsetToMultiply(float offset, float reference)
	{
		// Turns an additive offset into a multiplier relative to reference, clamped at zero:
		// offset -20 with reference 100 gives 80 / 100 = 0.8, and offset -150 gives 0.
		return Mathf.Max(0f, (reference + offset) / reference);
	}


	#endregion

}

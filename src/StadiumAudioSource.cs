/*
 * Holds one shared set of stadium audio channels: a looping background source, a delayed or
 * one-shot source and two crowd sources, each wrapped as an AudioSourcePlus through AudioManager.
 * CreateStadiumAudioSource must run first, because every other member reads the static fields it
 * fills. Crowd clips are spread over the two crowd sources, with the AudioProcessor fading out
 * whichever one is not chosen. The stored volume is re-applied to all sources before each Play.
 * The mute, volume and offset properties read from the background source and write to all four
 * sources.
 */
using UnityEngine;

public static class StadiumAudioSource
{
	/// <summary>
	/// 0.5s by default.
	/// </summary>
	const float FADE_OUT_TIME = 0.5f;
	
	/// <summary>
	/// Set only after a successful setup; later calls to CreateStadiumAudioSource then return false
	/// and change nothing.
	/// </summary>
	static bool									initialized;
	static string								audioSourceId;
	static AudioSourcePlus							sourceBg;
	static AudioSourcePlus[]							sourceCrowd;
	static AudioSourcePlus							sourceDelay;
	static AudioProcessor						processor;
	/// <summary>
	/// Last value given to Volume; Play pushes it back onto every source, overriding any
	/// EffectiveVolume that was set directly in the meantime.
	/// </summary>
	static float								volume = 1f;
	
	public static bool IsInitialized
	{
		get { return initialized; }
	}
	
	public static bool CreateStadiumAudioSource(GameObject gameObject, bool createAudioSource, string sourceId)
	{
		if (initialized)
			return false;
		
		audioSourceId = sourceId;
		
		// A null object is replaced by a new one named after sourceId; either way the object
		// survives scene loads.
		if (null == gameObject)
			gameObject = new GameObject(sourceId);
		
		Object.DontDestroyOnLoad(gameObject);
		
		AudioSource sourceBg_;
		AudioSource sourceDelay_;
		AudioSource[] sourceCrowd_;
		
		if (createAudioSource)
		{
			processor = gameObject.AddComponent<AudioProcessor>();
			
			sourceBg_ = gameObject.AddComponent<AudioSource>();
			sourceDelay_ = gameObject.AddComponent<AudioSource>();
			sourceCrowd_ = new[] {	gameObject.AddComponent<AudioSource>(),
									gameObject.AddComponent<AudioSource>() };
		}
		else
		{
			// Binding mode expects an AudioProcessor and at least four AudioSources on the object,
			// taken in order: first background, second delayed, third and fourth crowd.
			processor = gameObject.GetComponent<AudioProcessor>();
			
			AudioSource[] audioSources = gameObject.GetComponents<AudioSource>();
			sourceBg_ = audioSources[0];
			sourceDelay_ = audioSources[1];
			
			sourceCrowd_ = new[] { audioSources[2], audioSources[3] };
		}
		
		// All sources share one group and the same id; only the background source loops.
		var audioGroupId = "Ambience";
		var bgDefinition = new AudioDefinition()
		{
			audioGroupId = audioGroupId,
			id = audioSourceId,
			loop = true
		};
		
		var delayDefinition = new AudioDefinition()
		{
			audioGroupId = audioGroupId,
			id = audioSourceId,
			loop = false
		};
		
		var crowdDefinition = new AudioDefinition[2];
		for (int i = 0; i < crowdDefinition.Length; ++i)
		{
			crowdDefinition[i].audioGroupId = bgDefinition.audioGroupId;
			crowdDefinition[i].id = audioSourceId;
			crowdDefinition[i].loop = false;
		}
		
		sourceBg = AudioManager.Instance.ExtendAudioSource(
															sourceBg_,
															bgDefinition);
		
		sourceDelay = AudioManager.Instance.ExtendAudioSource(
															sourceDelay_,
															delayDefinition);
		
		sourceCrowd = new[] {	AudioManager.Instance.ExtendAudioSource(
																sourceCrowd_[0],
																crowdDefinition[0]),
								AudioManager.Instance.ExtendAudioSource(
																sourceCrowd_[1],
																crowdDefinition[1]) };
		
		initialized = true;
		return true;
	}
	
	public static AudioSourcePlus SourceBg
	{
		get { return sourceBg; }
	}
	
	public static AudioSourcePlus SourceDelayedSound
	{
		get { return sourceDelay; }
	}
	
	public static AudioSourcePlus[] SourceCrowd
	{
		get { return sourceCrowd; }
	}
	
	public static AudioSourcePlus GetSourceCrowd(int idx)
	{
		// Out-of-range indices give null instead of throwing.
		if (idx < 0 || idx >= sourceCrowd.Length)
			return null;
		
		return sourceCrowd[idx];
	}
	
	static void Play(AudioClip clip, AudioSourcePlus source)
	{
		// Null or destroyed clips are ignored through Unity's object-to-bool check.
		if (!clip)
			return;

		Volume = volume;
		source.Play(clip);
	}
	
	public static void PlayBg(AudioClip clip)
	{
		Play(clip, sourceBg);
	}
	
	public static void PlayCrowd(AudioClip clip)
	{
		AudioSourcePlus source = GetAFreeCrowdSrc();
		
		// When both crowd sources are busy, the one with the highest playback Time is reused. For
		// example, Times of 3.0 and 1.2 pick source 0, and source 1 is faded out over
		// FADE_OUT_TIME.
		if (null == source)
			source = GetOlderPlayCrowdSrc();
		
		// pause and fade out all the playing crows
		for (int i = 0; i < sourceCrowd.Length; ++i)
			if (sourceCrowd[i] != source && sourceCrowd[i].IsPlaying)
				processor.FadeOutInTime(sourceCrowd[i], FADE_OUT_TIME, AudioSourcePlus.AudioSourceStopMode.StopAndRemoveClipReference);
		
		// stop the playing source and remove the volume fade out
		processor.StopFadeOutInTime(source, AudioProcessor.StopFadeVolumeMode.ResetToFullVolume);
		
		// By this point the chosen source has had any pending fade cancelled and its volume reset
		// to full, so the new clip starts at full level.
		Play(clip, source);
	}
	
	static void Stop(AudioSourcePlus.AudioSourceStopMode stopMode, AudioSourcePlus source)
	{
		source.Stop(stopMode);
	}

	static void Stop(AudioSourcePlus.AudioSourceStopMode stopMode, AudioSourcePlus[] sources)
	{
		for (int i = 0; i < sources.Length; ++i)
			sources[i].Stop(stopMode);
	}
	
	public static void StopBg(AudioSourcePlus.AudioSourceStopMode stopMode)
	{
		Stop(stopMode, sourceBg);
	}
	
	public static void StopCrowd(AudioSourcePlus.AudioSourceStopMode stopMode)
	{
		Stop(stopMode, sourceCrowd);
	}
	
	public static void StopDelayed(AudioSourcePlus.AudioSourceStopMode stopMode)
	{
		Stop(stopMode, sourceDelay);
	}
	
	public static void StopAll(AudioSourcePlus.AudioSourceStopMode stopMode)
	{
		StopBg(stopMode);
		StopCrowd(stopMode);
		StopDelayed(stopMode);
	}
	
	public static void PlayDelayed(AudioClip clip, float delay)
	{
		// Assigns the clip to the shared delayed source before scheduling it, replacing that
		// source's previous clip.
		sourceDelay.Clip = clip;
		sourceDelay.PlayDelayed(delay);
	}
	
	static AudioSourcePlus GetAFreeCrowdSrc()
	{
		int idx = GetIndexFirstFreeCrowdSrc();
		
		if (-1 == idx)
			return null;
		
		return sourceCrowd[idx];
	}
	
	static int GetIndexFirstFreeCrowdSrc()
	{
		for (int i = 0; i < sourceCrowd.Length; ++i)
			if (!sourceCrowd[i].IsPlaying)
				return i;

		return -1;
	}
	
	static AudioSourcePlus GetOlderPlayCrowdSrc()
	{
		AudioSourcePlus olderPlayedSrc = sourceCrowd[0];
		
		// The strict comparison keeps the lower index when Times are equal.
		for (int i = 1; i < sourceCrowd.Length; ++i)
			if (sourceCrowd[i].Time > olderPlayedSrc.Time)
				olderPlayedSrc = sourceCrowd[i];

		return olderPlayedSrc;
	}
	
	public static void PlayOneShot(AudioClip clip)
	{
		sourceDelay.PlayOneShot(clip);
	}
	
	public static bool PlayOneShot(AudioClip clip, string audioGroupId)
	{
		// The group is created if it does not exist; when it is muted, nothing plays and false is
		// returned.
		AudioGroup audioGoup = AudioManager.Instance.GetOrCreateAudioGroup(audioGroupId);
		
		if (audioGoup.Muted)
			return false;
		
		sourceDelay.PlayOneShot(clip);
		return true;
	}
	
	public static bool MuteState
	{
		// Read from the background source alone; the setter writes to all four sources.
		get { return sourceBg.MuteState; }
		set
		{
			sourceBg.MuteState = value;
			sourceDelay.MuteState = value;
			for (var i = 0; i < sourceCrowd.Length; ++i)
				sourceCrowd[i].MuteState = value;
		}
	}
	
	public static float EffectiveVolume
	{
		get { return sourceBg.EffectiveVolume; }
		set
		{
			sourceBg.EffectiveVolume = value;
			sourceDelay.EffectiveVolume = value;
			for (var i = 0; i < sourceCrowd.Length; ++i)
				sourceCrowd[i].EffectiveVolume = value;
		}
	}
	
	public static float VolumeOffset
	{
		get { return sourceBg.VolumeOffset; }
		set
		{
			sourceBg.VolumeOffset = value;
			sourceDelay.VolumeOffset = value;
			for (var i = 0; i < sourceCrowd.Length; ++i)
				sourceCrowd[i].VolumeOffset = value;
		}
	}
	
    public static float Volume
    {
        get
        {
            return volume;
        }
        set
        {
            // Stored first so that later Play calls can restore it, then applied to every source.
            volume = value;
            EffectiveVolume = value;
        }
    }
}

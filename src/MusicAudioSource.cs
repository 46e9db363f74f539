using UnityEngine;

/// <summary>
/// Static holder for the one music source, in the "Music" audio group.
/// </summary>
public static class MusicAudioSource
{
	static bool									initialized;
	static AudioSourcePlus						source;
	static float								volume = 1f;

	/// <summary>
	/// Only the first call builds anything; later calls return false. Without createAudioSource the
	/// object's first AudioSource is used.
	/// </summary>
	public static bool CreateMusicAudioSource(GameObject gameObject, bool createAudioSource, string sourceId)
	{
		if (initialized)
			return false;

		if (null == gameObject)
			gameObject = new GameObject(sourceId);

		Object.DontDestroyOnLoad(gameObject);

		AudioSource source_ = createAudioSource ? gameObject.AddComponent<AudioSource>() : gameObject.GetComponent<AudioSource>();

		source = AudioManager.Instance.ExtendAudioSource(source_, new AudioDefinition()
		{
			audioGroupId = "Music",
			id = sourceId,
			loop = true
		});
		source.EffectiveVolume = volume;

		initialized = true;
		return true;
	}

	public static bool IsPlaying
	{
		get { return source != null && source.IsPlaying; }
	}

	public static void Play(AudioClip clip)
	{
		if (!clip)
			return;

		source.Play(clip);
	}

	public static void Stop(AudioSourcePlus.AudioSourceStopMode stopMode)
	{
		source.Stop(stopMode);
	}

	public static bool MuteState
	{
		get { return source.MuteState; }
		set { source.MuteState = value; }
	}

	public static float Volume
	{
		get { return volume; }
		set
		{
			volume = value;
			source.EffectiveVolume = value;
		}
	}
}

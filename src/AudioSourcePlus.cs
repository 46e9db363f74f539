using UnityEngine;

/// <summary>
/// Wraps an AudioSource with the volume and mute state of its AudioGroup. The volume heard is the
/// source's own level (EffectiveVolume) times the fade percentage (ActualVolumePerc) times the group
/// volume, moved by VolumeOffset.
/// </summary>
public class AudioSourcePlus
{
	public enum AudioSourceStopMode
	{
		StopAndKeepClipForReuse,
		StopAndRemoveClipReference
	}

	public readonly string id;
	private readonly AudioSource source;
	private readonly AudioGroup group;

	private float effectiveVolume = 1f;
	private float actualVolumePerc = 1f;
	private float volumeOffset;
	private bool muteState;
	private bool mutedByGroup;

	/// <summary>
	/// Registers the new wrapper with the group of that id (created if missing) and takes the
	/// group's mute state.
	/// </summary>
	public AudioSourcePlus(AudioSource source, string id, string audioGroupId)
	{
		this.source = source;
		this.id = id;
		group = AudioManager.Instance.GetOrCreateAudioGroup(audioGroupId);
		group.AddSource(this);
		mutedByGroup = group.Muted;
		UpdateMute();
		UpdateVolume();
	}

	public AudioClip Clip
	{
		get { return source.clip; }
		set { source.clip = value; }
	}

	public bool Loop
	{
		get { return source.loop; }
		set { source.loop = value; }
	}

	public bool IsPlaying
	{
		get { return source.isPlaying; }
	}

	public float Time
	{
		get { return source.time; }
	}

	public int TimeSamples
	{
		get { return source.timeSamples; }
		set { source.timeSamples = value; }
	}

	/// <summary>
	/// The source's own level, kept within 0 and 1.
	/// </summary>
	public float EffectiveVolume
	{
		get { return effectiveVolume; }
		set
		{
			effectiveVolume = Mathf.Clamp01(value);
			UpdateVolume();
		}
	}

	/// <summary>
	/// Fade percentage, kept within 0 and 1.
	/// </summary>
	public float ActualVolumePerc
	{
		get { return actualVolumePerc; }
		set
		{
			actualVolumePerc = Mathf.Clamp01(value);
			UpdateVolume();
		}
	}

	public float VolumeOffset
	{
		get { return volumeOffset; }
		set
		{
			volumeOffset = value;
			UpdateVolume();
		}
	}

	/// <summary>
	/// The source's own mute; it is heard only when neither it nor its group is muted.
	/// </summary>
	public bool MuteState
	{
		get { return muteState; }
		set
		{
			muteState = value;
			UpdateMute();
		}
	}

	public void Play()
	{
		UpdateVolume();
		source.Play();
	}

	public void Play(AudioClip clip)
	{
		source.clip = clip;
		Play();
	}

	public void PlayDelayed(float delay)
	{
		UpdateVolume();
		source.PlayDelayed(delay);
	}

	public void PlayOneShot(AudioClip clip)
	{
		UpdateVolume();
		source.PlayOneShot(clip);
	}

	public void Stop(AudioSourceStopMode stopMode)
	{
		source.Stop();
		if (stopMode == AudioSourceStopMode.StopAndRemoveClipReference)
			source.clip = null;
	}

	/// <summary>
	/// Called by the group when it is muted.
	/// </summary>
	public void Mute()
	{
		mutedByGroup = true;
		UpdateMute();
	}

	/// <summary>
	/// Lifts the group's mute. With keepMuteState the source stays silent if its own MuteState is
	/// set; without it the source is heard regardless.
	/// </summary>
	public void Unmute(bool keepMuteState)
	{
		mutedByGroup = false;
		source.mute = keepMuteState && muteState;
	}

	public void GroupVolumeUpdated()
	{
		UpdateVolume();
	}

	private void UpdateMute()
	{
		source.mute = muteState || mutedByGroup;
	}

	private void UpdateVolume()
	{
		float level = effectiveVolume * actualVolumePerc * group.Volume;
		if (level > 0f)
			level *= AudioManager.LinearOffsetToMultiply(volumeOffset, level);
		source.volume = Mathf.Clamp01(level);
	}
}

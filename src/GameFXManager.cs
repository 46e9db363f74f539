using System.Reflection;
using AudioSet;
using UnityEngine;

/// <summary>
/// Plays the interface sound effects by their StaticConf.AudioSetKeys.HUD key (or its hash) on
/// sources of GameFXAudioSource's group, and the slot machine's effects from the list that the
/// slot machine loads. Clips are read from Resources/Audio/HUD/&lt;key&gt;; a key with no clip plays
/// nothing.
/// </summary>
public sealed class GameFXManager
{
	private const string ClipsPath = "Audio/HUD/";

	private static readonly GameFXManager instance = new GameFXManager();
	private static AudioClipsList slotMachineClips;

	private AudioClipsList clips;
	private AudioSourcePlus source;
	private AudioSourcePlus stoppableSource;

	private GameFXManager()
	{
	}

	/// <summary>
	/// The clips and the sources are made on first use.
	/// </summary>
	public static GameFXManager Instance
	{
		get
		{
			if (instance.source == null)
				instance.Init();
			return instance;
		}
	}

	/// <summary>
	/// True while a sound started by PlayStoppable is playing.
	/// </summary>
	public static bool IsPlaying
	{
		get { return Instance.stoppableSource.IsPlaying; }
	}

	public static void LoadSlotMachine(AudioClipsList slotMachineAudio)
	{
		slotMachineClips = slotMachineAudio;
	}

	public static void UnLoadSlotMachine()
	{
		slotMachineClips = null;
	}

	private void Init()
	{
		clips = AudioClipsList.Create();
		foreach (FieldInfo field in typeof(StaticConf.AudioSetKeys.HUD).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			if (field.FieldType == typeof(string))
			{
				string key = (string)field.GetValue(null);
				clips.Add(key, Resources.Load<AudioClip>(ClipsPath + key));
			}
		}

		GameObject gameObject = new GameObject("GameFXManager");
		Object.DontDestroyOnLoad(gameObject);
		AudioDefinition definition = new AudioDefinition()
		{
			audioGroupId = GameFXAudioSource.AudioGroupId,
			id = "GameFX",
			loop = false
		};
		source = AudioManager.Instance.ExtendAudioSource(gameObject.AddComponent<AudioSource>(), definition);
		stoppableSource = AudioManager.Instance.ExtendAudioSource(gameObject.AddComponent<AudioSource>(), definition);
	}

	public void Play(string key)
	{
		Play(clips[key]);
	}

	public void Play(int keyHash)
	{
		Play(clips[keyHash]);
	}

	/// <summary>
	/// Played on its own source, which the next PlayStoppable restarts.
	/// </summary>
	public void PlayStoppable(string key)
	{
		AudioClip clip = clips[key];
		if (clip != null)
			stoppableSource.Play(clip);
	}

	public void PlayButtonClick()
	{
		Play(StaticConf.AudioSetKeys.HUD.Click);
	}

	public void PlayShowPopUp()
	{
		Play(StaticConf.AudioSetKeys.HUD.PopupIn);
	}

	public void PlayHidePopUp()
	{
		Play(StaticConf.AudioSetKeys.HUD.PopupOut);
	}

	/// <summary>
	/// Plays nothing while no slot machine has loaded its sounds.
	/// </summary>
	public void PlaySlotMachineFX(string key)
	{
		if (slotMachineClips != null)
			Play(slotMachineClips[key]);
	}

	private void Play(AudioClip clip)
	{
		if (clip != null)
			source.PlayOneShot(clip);
	}
}

/// <summary>
/// Volume and mute of the game effects, kept on the "GameFX" audio group, which the standard
/// sources belong to.
/// </summary>
public static class GameFXAudioSource
{
	// Not a const: each effects source reads it for its group, so the saved settings are in force before one plays.
	public static readonly string AudioGroupId = "GameFX";

	// The effects take the options page's saved settings (a stored 1 means not muted) before anything reads or plays
	// them, as the music and the stadium sources take theirs at their Awake.
	static GameFXAudioSource()
	{
		Volume = UnityEngine.PlayerPrefs.GetFloat(StaticConf.Audio.PlayerPref.GameFxVolume, Volume);
		MuteState = UnityEngine.PlayerPrefs.GetInt(StaticConf.Audio.PlayerPref.GameFxMuted, StaticConf.Audio.PlayerPref.DefaultMuteState) != 1;
	}

	static AudioGroup Group
	{
		get { return AudioManager.Instance.GetOrCreateAudioGroup(AudioGroupId); }
	}

	public static float Volume
	{
		get { return Group.Volume; }
		set { Group.Volume = value; }
	}

	public static bool MuteState
	{
		get { return Group.Muted; }
		set { Group.Muted = value; }
	}
}

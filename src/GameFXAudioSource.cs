/// <summary>
/// Volume and mute of the game effects, kept on the "GameFX" audio group, which the standard
/// sources belong to.
/// </summary>
public static class GameFXAudioSource
{
	public const string AudioGroupId = "GameFX";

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

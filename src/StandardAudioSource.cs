using UnityEngine;

/// <summary>
/// Static holder for the game effect sources, in GameFXAudioSource's group.
/// </summary>
public static class StandardAudioSource
{
	static bool									initialized;

	/// <summary>
	/// Only the first call builds anything; later calls return false. Without createAudioSource
	/// every AudioSource already on the object is wrapped.
	/// </summary>
	public static bool CreateStandardAudioSource(GameObject gameObject, bool createAudioSource, string sourceId)
	{
		if (initialized)
			return false;

		if (null == gameObject)
			gameObject = new GameObject(sourceId);

		Object.DontDestroyOnLoad(gameObject);

		AudioSource[] sources_ = createAudioSource ? new[] { gameObject.AddComponent<AudioSource>() } : gameObject.GetComponents<AudioSource>();

		for (int i = 0; i < sources_.Length; ++i)
		{
			// The group keeps the wrapper, so the settings of GameFXAudioSource reach it.
			AudioManager.Instance.ExtendAudioSource(sources_[i], new AudioDefinition()
			{
				audioGroupId = GameFXAudioSource.AudioGroupId,
				id = sourceId,
				loop = false
			});
		}

		initialized = true;
		return true;
	}
}

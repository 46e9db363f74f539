/*
 * On Awake, builds an AudioDefinition from the inspector fields and passes the required
 * AudioSource through AudioManager.ExtendAudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSourceInit : MonoBehaviour
{
	public string sourceId;

	public float volumeOffset;

	public string audioGroupId = string.Empty;

	void Awake()
	{
		AudioDefinition def = new AudioDefinition ();
		def.audioGroupId = audioGroupId;
		def.volumeOffset = volumeOffset;
		def.id = sourceId;

		AudioManager.Instance.ExtendAudioSource(gameObject.GetComponent<AudioSource>(), def);
	}
}

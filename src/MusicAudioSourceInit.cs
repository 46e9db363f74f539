/*
 * Sets up the music source, applies the saved volume and mute state (a stored 1, the default,
 * means unmuted), then removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicAudioSourceInit : MonoBehaviour
{
	void Awake () {
        MusicAudioSource.CreateMusicAudioSource(gameObject, false, "MusicSource");
        MusicAudioSource.Volume = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
        MusicAudioSource.MuteState = PlayerPrefs.GetInt("MusicMuted", 1) == 1 ? false : true;
        Destroy(this);
    }
}

/*
 * On Awake, binds the stadium audio to this object's existing components, restores the saved
 * volume and mute state, hands the clip sets to the ambience manager, and then removes itself.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class StadiumAudioSourceInit : MonoBehaviour
{
	[SerializeField]
	AudioSet.WhistleClipsSet			whistleClips;
	
	[SerializeField]
	AudioSet.AudioClipsSetCollector		commonEvents;
	
	[SerializeField]
	AudioSet.AudioClipsSetCollector		commonCollisions;

	void Awake()
	{
		StadiumAudioSource.CreateStadiumAudioSource(gameObject, false, "CrowdAmbienceSource");
		
		StadiumAudioSource.Volume = PlayerPrefs.GetFloat("StadiumVolume", 0.5f);
		// A stored 1, or a missing key, means unmuted; any other value mutes.
		StadiumAudioSource.MuteState = (PlayerPrefs.GetInt("StadiumMuted", 1) != 1);
		
		StadiumAmbienceManager.Instance.SetWhistle(whistleClips);
		StadiumAmbienceManager.Instance.SetEvents(commonEvents, false);
		StadiumAmbienceManager.Instance.SetCollisions(commonCollisions, false);
		
		// Destroy this component, useless now
		Destroy(this);
	}
}

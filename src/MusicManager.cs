/*
 * Singleton that remembers which music section is playing and forwards play and stop requests to
 * MusicAudioSource only when that changes. A play for the current section returns
 * DidntPlayCauseAlreadyInSection without touching the source; a stop resets the section to None.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicManager {
    public enum MusicSection
    {
        None,
        Menu,
        Match
    }

    public enum PlayMusicResult
    {
        DidPlay = 1,
        DidntPlayCauseAlreadyInSection,
        DidntPlayCauseMusicDisabled
    }

    public enum StopMusicResult
    {
        DidStop = 1,
        DidntStopBecauseAlreadyStopped
    }
    
    private static readonly MusicManager instance = new MusicManager();
    /// <summary>
    /// Starts as None, so a play request for None is ignored until another section has been set.
    /// </summary>
    private MusicSection musicSectionInPlay;

    private MusicManager() {}
    static MusicManager() {
        instance.Init();
    }
	
	public static MusicManager Instance {
		get {
			return instance;
		}
	}

    public bool IsPlaying {
        get { return MusicAudioSource.IsPlaying; }
    }

    private void Init() {
    }

    public PlayMusicResult PlayRandomMusic(MusicSection section, List<AudioClip> clips) {
        if (musicSectionInPlay != section)
        {
            musicSectionInPlay = section;
            // Int Random.Range excludes the upper bound, giving indices 0 to Count-1; an empty
            // list throws here.
            var randomClip = clips[UnityEngine.Random.Range(0, clips.Count)];
            MusicAudioSource.Play(randomClip);
            return PlayMusicResult.DidPlay;
          }

        return PlayMusicResult.DidntPlayCauseAlreadyInSection;
    }

    public PlayMusicResult PlayMusic(MusicSection section, AudioClip clip) {
        if (musicSectionInPlay != section) {
            musicSectionInPlay = section;
            MusicAudioSource.Play(clip);
            return PlayMusicResult.DidPlay;
        }
        return PlayMusicResult.DidntPlayCauseAlreadyInSection;
    }

    /// <summary>
    /// With no section recorded, the source isn't called at all.
    /// </summary>
    public StopMusicResult StopMusic(AudioSourcePlus.AudioSourceStopMode stopMode) {
        if (musicSectionInPlay != MusicSection.None) {
            musicSectionInPlay = MusicSection.None;
            MusicAudioSource.Stop(stopMode);
            return StopMusicResult.DidStop;
        }
        return StopMusicResult.DidntStopBecauseAlreadyStopped;
    }
}

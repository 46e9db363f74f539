/*
 * Singleton facade over one StadiumAmbianceClipsSet and the static StadiumAudioSource channels: it
 * fills and empties the sound tables, looks up clips by event name or material pair, and plays
 * them on the background, crowd, one-shot or delayed channel. Crowd plays return early when no
 * crowd set is loaded, and event and collision plays skip keys with no clips.
 */
using FootballManagement;
using UnityEngine;

public class StadiumAmbienceManager {
    private static readonly StadiumAmbienceManager instance = new StadiumAmbienceManager();

    private StadiumAmbianceClipsSet clipsSet;
    private int gameEventsFilter;

    private StadiumAmbienceManager() {}
    /// <summary>
    /// Runs once before Instance is first used and creates the empty clip tables, so setters and
    /// loads never meet a null set.
    /// </summary>
    static StadiumAmbienceManager() {
        instance.Init();
    }
	
	public static StadiumAmbienceManager Instance {
		get {
			return instance;
		}
	}

    private void Init() {
        clipsSet = new StadiumAmbianceClipsSet();
    }

    public void SetWhistle(AudioSet.WhistleClipsSet whistleClips)
    {
        clipsSet.SetWhistle(whistleClips);
    }

    /// <summary>
    /// Builds a whistle set from three loose clips and stores it through the set overload.
    /// </summary>
    public void SetWhistle(AudioClip singleWhistle, AudioClip doubleWhistle, AudioClip tripleWhistle)
    {
        AudioSet.WhistleClipsSet clipSet = new AudioSet.WhistleClipsSet();
        clipSet.SingleWhistle = singleWhistle;
        clipSet.DoubleWhistle = doubleWhistle;
        clipSet.TripleWhistle = tripleWhistle;
	
	    SetWhistle(clipSet);
    }

    public void SetEvents(AudioSet.AudioClipsSetCollector nEvents, bool nIsSpecific)
    {
        clipsSet.AddOrReplaceEventsFx(nEvents, nIsSpecific);
    }

    public void SetCollisions(AudioSet.AudioClipsSetCollector nCollisions, bool nIsSpecific)
    {
        clipsSet.AddOrReplaceCollisionsFx(nCollisions, nIsSpecific);
    }
    
    /// <summary>
    /// A null stadium set is ignored, leaving previously loaded crowd and ground sounds in place.
    /// </summary>
    public void LoadStadiumSounds(AudioSet.StadiumCollector stadiumSound)
    {
        if(stadiumSound != null)
	        clipsSet.LoadStadiumSounds(stadiumSound);
    }
    
    public void UnloadStadiumSounds() {
        clipsSet.UnloadStadiumSounds();
    }
    
    public void PlayStandardAmbience()
    {
        PlayAmbience(clipsSet.Background);
    }
	
	public void PlayWhistle()
	{
		PlayOneShot(clipsSet.refereeWhistle);
	}

    public void PlayWhistleTwice()
    {
        PlayOneShot(clipsSet.refereeDoubleWhistle);
    }
	
	 public void PlayWhistleEnd()
    {
        PlayOneShot(clipsSet.refereeTripleWhistle);
    }

    public void PlaySuccess()
    {
        if (clipsSet.CrowdSet == null) return;
        PlayCrowd(clipsSet.CrowdSet.SuccessClip);
    }

    public void PlayCriticalSuccess()
    {
        if (clipsSet.CrowdSet == null) return;
        PlayCrowd(clipsSet.CrowdSet.CriticalSuccessClip);
    }
    
    public void PlayFailure()
    {
        if (clipsSet.CrowdSet == null) return;
        PlayCrowd(clipsSet.CrowdSet.FailureClip);
    }
    
    public void PlayCriticalFailure()
    {
        if (clipsSet.CrowdSet == null) return;
        PlayCrowd(clipsSet.CrowdSet.CriticalFailureClip);
    }

    /// <summary>
    /// Chooses the pre-action crowd clip from the main player's relation with the team in their
    /// first contract, and plays nothing when no crowd set is loaded or no clip comes back.
    /// </summary>
    public void PlayCrowdSupport()
    {
        ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
        // Assumes the first contract's contractor is a Team; Contractor's cast throws otherwise, and so
        // does an empty contract list.
        Team mainTeam = managementDataManager.MainPlayer.Contracts[0].Contractor;
        float relationFromMainPlayer = managementDataManager.MainPlayer.GetTeamContract(mainTeam).Data.auxiliaryRelation2;

        if(clipsSet.CrowdSet != null) {
            AudioClip clip = clipsSet.CrowdSet.GetPreActionClip(relationFromMainPlayer);
            if(clip != null) {
                PlayCrowd(clip);
            }
        }
	}
	
	 /// <summary>
	 /// Passes fixed relation values, 100 here and 0 in PlayCrowdBoo, in place of the main player's
	 /// real relation.
	 /// </summary>
	 public void PlayCrowdCheer()
	{
		if (clipsSet.CrowdSet == null) return;
		PlayCrowd(clipsSet.CrowdSet.GetPreActionClip(100));
	}
	
	 public void PlayCrowdBoo()
	{
		if (clipsSet.CrowdSet == null) return;
		PlayCrowd(clipsSet.CrowdSet.GetPreActionClip(0));
	}

    public AudioClip CollisionSound(string firstMaterial, string secondMaterial) {
        return CollisionSound(firstMaterial.GetHashCode(), secondMaterial.GetHashCode());
    }

    public AudioClip CollisionSound(int firstMatHash, int secondMatHash) {
        return clipsSet.CollisionFx(firstMatHash, secondMatHash);
    }

    public void PlayCollision(string firstMaterial, string secondMaterial) {
        PlayCollision(firstMaterial.GetHashCode(), secondMaterial.GetHashCode());
    }

    /// <summary>
    /// Each CollisionFx call advances the pair's turn, so the check and the play take different
    /// clips: on a fresh pair the check gets clip 0 and clip 1 is played.
    /// </summary>
    public void PlayCollision(int firstMatHash, int secondMatHash) {
    	if(clipsSet.CollisionFx(firstMatHash, secondMatHash) != null)
        	PlayOneShot(clipsSet.CollisionFx(firstMatHash, secondMatHash));
    }

    /// <summary>
    /// EventFx also advances on each call, so here too the checked clip and the played one differ;
    /// on a fresh key with three clips the check takes clip 1 and clip 2 plays.
    /// </summary>
    public void PlayEventSound(string eventKey) {
        if(clipsSet.EventFx(eventKey) != null)
        	PlayOneShot(clipsSet.EventFx(eventKey));
    }
    
    /// <summary>
    /// Same lookup as above, but the clip starts after the delay on the delayed channel.
    /// </summary>
    public void PlayEventSound(string eventKey, float delay) {
        if(clipsSet.EventFx(eventKey) != null)
        	PlayDelayed(clipsSet.EventFx(eventKey), delay);
    }

    //------------- stadiumAudioSource Wrappers -----

    public bool IsPlayingAmbience { get { return StadiumAudioSource.SourceBg.IsPlaying; } }
    public bool IsPlayingDelayedSound { get { return StadiumAudioSource.SourceDelayedSound.IsPlaying; } }
    
    /// <summary>
    /// True as soon as any crowd source is playing; an empty source array gives false.
    /// </summary>
    public bool IsPlayingCrowd
    {
    	get
    	{
		    for(int i = 0 ; i < StadiumAudioSource.SourceCrowd.Length ; i++)
		    {
		    	if(StadiumAudioSource.SourceCrowd[i].IsPlaying)
		    		return true;
		    }
		    
		    return false;
    	}
    }
    
    private void PlayAmbience(AudioClip clip)
    {
    	StadiumAudioSource.PlayBg(clip);
    }
    
    private void PlayCrowd(AudioClip clip)
    {
    	StadiumAudioSource.PlayCrowd(clip);
    }
    
    public void PlayOneShot(AudioClip clip)
    {
    	StadiumAudioSource.PlayOneShot(clip);
    }
    
    private void PlayDelayed(AudioClip clip, float delay)
    {
    	StadiumAudioSource.PlayDelayed(clip, delay);
    }

    /// <summary>
    /// The full stop and the ambience stop keep the clip for reuse by default, while the delayed
    /// and crowd stops drop the clip reference.
    /// </summary>
    public void Stop(AudioSourcePlus.AudioSourceStopMode stopMode = AudioSourcePlus.AudioSourceStopMode.StopAndKeepClipForReuse) { StadiumAudioSource.StopAll(stopMode); }
    public void StopAmbience(AudioSourcePlus.AudioSourceStopMode stopMode = AudioSourcePlus.AudioSourceStopMode.StopAndKeepClipForReuse) { StadiumAudioSource.StopBg(stopMode); }
    public void StopDelayed(AudioSourcePlus.AudioSourceStopMode stopMode = AudioSourcePlus.AudioSourceStopMode.StopAndRemoveClipReference) { StadiumAudioSource.StopDelayed(stopMode); }
    public void StopCrowd(AudioSourcePlus.AudioSourceStopMode stopMode = AudioSourcePlus.AudioSourceStopMode.StopAndRemoveClipReference) { StadiumAudioSource.StopCrowd(stopMode); }
}

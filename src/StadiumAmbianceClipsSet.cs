/*
 * Keeps the stadium's sound lookup tables: event clips keyed by the hash of the event name, and
 * collision clips keyed by the sum of two material-name hashes. Common ball and player collisions
 * are stored unmarked, while stadium loading adds crowd clips, ground events and ground collisions
 * and marks those keys as ground-dependent. UnloadStadiumSounds removes only the marked keys, so
 * unmarked entries persist across stadiums. Event lookups cycle through each clip array with a
 * per-key index, and collision lookups use the pair object's own index; the string overloads hash
 * the names and call the int versions.
 */
using System.Collections.Generic;
using FootballManagement;
using UnityEngine;

public class StadiumAmbianceClipsSet
{
	public StadiumAmbianceClipsSet()
	{
		FxOnEvent = new Dictionary<int, AudioClip[]>();
		// Holds the last index returned for each event key; every add, replace and remove updates
		// it together with FxOnEvent, so the two always have the same keys.
		mEventIndexes = new Dictionary<int, int>();
		FxOnCollision = new Dictionary<int, MaterialPairToAudioClipsSet>();
		
		FxOnCollisionGroundDep = new List<int>();
		FxOnEventGroundDep = new List<int>();
	}
	
	public AudioSet.CrowdClipsSetCollector CrowdSet { get; private set;}
    public AudioSet.WhistleClipsSet WhistleSet { get; private set; }

	public Dictionary<int, AudioClip[]> FxOnEvent { get; private set;}
	public Dictionary<int, MaterialPairToAudioClipsSet> FxOnCollision { get; private set;}
	
	Dictionary<int, int> mEventIndexes;
	
	List<int> FxOnEventGroundDep; // Fx is dependent of ground material
	List<int> FxOnCollisionGroundDep; // Fx is dependent of ground material

	/// <summary>
	/// Ball collisions are filed under the material name "Ball" and player ones under "Characters",
	/// both unmarked, so an unload keeps them.
	/// </summary>
	public void SetCommons(AudioSet.AudioClipsSetCollector nBallCommon, AudioSet.AudioClipsSetCollector nPlayerCommon)
	{
		SetBallCollisionsComm(nBallCommon);
		SetPlayerCollisionsComm(nPlayerCommon);
	}

    public void SetWhistle(AudioSet.WhistleClipsSet nWhistle)
    {
        WhistleSet = nWhistle;
    }

	/// <summary>
	/// Both ball and player events are passed with isSpecific true, so they are marked
	/// ground-dependent and UnloadStadiumSounds removes them.
	/// </summary>
	public void SetEvents(AudioSet.AudioClipsSetCollector nBallEvents, AudioSet.AudioClipsSetCollector nPlayerEvents)
	{
		int key;
		AudioClip[] set;
		
		for(int i = 0 ; i < nBallEvents.ChildCount() ; i++)
		{
			key = nBallEvents.Keys[i];
			set = nBallEvents[key].Clips();
			
			AddOrReplaceEventFx(key, set, true);
		}
		
		for(int i = 0 ; i < nPlayerEvents.ChildCount() ; i++)
		{
			key = nPlayerEvents.Keys[i];
			set = nPlayerEvents[key].Clips();
			
			AddOrReplaceEventFx(key, set, true);
		}
	}
	
	public void SetGroundCollisions(
		AudioSet.AudioClipsSetCollector nCollisionsSet, 
		string nGroundMaterialName)
	{
		SetCollisionsWithMaterial(nCollisionsSet, nGroundMaterialName, true);
	}
	
	public void SetBallCollisionsComm(AudioSet.AudioClipsSetCollector nBallCommon) 
	{		
		SetCollisionsWithMaterial(nBallCommon, "Ball");
	}

	public void SetPlayerCollisionsComm(AudioSet.AudioClipsSetCollector nPlayerCommon)
	{	
		SetCollisionsWithMaterial(nPlayerCommon, "Characters");
	}
	
	/// <summary>
	/// Pairs one material with each child key of the collector; for material "Ball" and keys
	/// "Grass" and "Wood" it adds Ball/Grass and Ball/Wood.
	/// </summary>
	void SetCollisionsWithMaterial(
		AudioSet.AudioClipsSetCollector nClips, 
		string nMaterial, bool nGroundDep = false)
	{
		AudioClip[] clipSet; 
		
		List<string> keys = nClips.KeysStr;
		
		for(int i = 0 ; i < keys.Count ; i++)
		{
			clipSet = nClips[keys[i]].Clips();
			
			AddOrReplaceCollisionFx(nMaterial, keys[i], clipSet, nGroundDep);
		}
		
		keys = null;
		clipSet = null;
	}
	
	void SetPlayerGroundCollisions(AudioSet.AudioClipsSetCollector nPlayerGround)
	{	
		SetCollisionsWithMaterial(nPlayerGround, "Characters", true);
	}
	
	/// <summary>
	/// Replaces CrowdSet, then adds the ball and player ground events and pairs GroundMaterial with
	/// each GroundCollisions key, all marked ground-dependent. The loop reads KeysStr by index, so
	/// it relies on that list matching ChildCount in order.
	/// </summary>
	public void LoadStadiumSounds(AudioSet.StadiumCollector nStadiumSound)
	{
		CrowdSet = nStadiumSound.Crowd;

		AddOrReplaceEventsFx(nStadiumSound.BallGroundEvents, true);
		AddOrReplaceEventsFx(nStadiumSound.PlayerGroundEvents, true);
		
		string material;
		AudioSet.AudioClipsSetCollector groundCollisions = nStadiumSound.GroundCollisions;
		for(int i = 0 ; i < groundCollisions.ChildCount() ; i++)
		{
			material = groundCollisions.KeysStr[i];
			AddOrReplaceCollisionFx(nStadiumSound.GroundMaterial, material, groundCollisions[material].Clips(), true);
		}
	}
	
	/// <summary>
	/// These return null when no crowd or whistle set has been given, instead of throwing.
	/// </summary>
	public AudioClip Background { get { return CrowdSet == null? null : CrowdSet.Background; } }
	public AudioSet.AudioClipsSetCollector Reaction  { get { return CrowdSet == null? null : CrowdSet.Reaction; } }
	public AudioClip refereeWhistle
	{
	    get
	    {
	        return WhistleSet == null? null : WhistleSet.SingleWhistle;
	    }
	}
	public AudioClip refereeDoubleWhistle
    {
        get
        {
            return WhistleSet == null? null : WhistleSet.DoubleWhistle;
        }
    }
	public AudioClip refereeTripleWhistle
    {
        get
        {
            return WhistleSet == null? null : WhistleSet.TripleWhistle;
        }
    }
	
	public AudioClip[] EventAllFx(string nEventKey)
	{
		 return EventAllFx(nEventKey.GetHashCode());
	}
	
	public AudioClip[] EventAllFx(int nEventKey)
	{
		if(FxOnEvent.ContainsKey(nEventKey))
			return FxOnEvent[nEventKey];
		 
		 return null;
	}
	
	public AudioClip EventFx(string nEventKey)
	{
		return EventFx(nEventKey.GetHashCode());
	}
	
	/// <summary>
	/// Advances the key's index before reading, and add or replace sets it to 0, so a fresh key
	/// with three clips returns indices 1, 2, 0, 1. An empty array makes the modulo throw
	/// DivideByZeroException.
	/// </summary>
	public AudioClip EventFx(int nEventKey)
	{
		if(FxOnEvent.ContainsKey(nEventKey)) {
			int i = mEventIndexes[nEventKey];
			i = (i+1) % FxOnEvent[nEventKey].Length;
			mEventIndexes[nEventKey] = i;
			return FxOnEvent[nEventKey][i];
		}

		return null;
	}

    /// <summary>
    /// Picks the crowd's pre-action clips from the main player's relation value with their club; a
    /// crowd set must be loaded, since CrowdSet is used without a null check.
    /// </summary>
    public AudioClip[] GetAllPreAction() {
        ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
        float relationFromMainPlayer = managementDataManager.MainPlayer.GetTeamContract(managementDataManager.MainPlayer.Club).Data.auxiliaryRelation2;

	    return CrowdSet.GetPreActionClipSet(relationFromMainPlayer);
	}

    public AudioClip GetPreAction() {
        ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
        float relationFromMainPlayer = managementDataManager.MainPlayer.GetTeamContract(managementDataManager.MainPlayer.Club).Data.auxiliaryRelation2;

        return CrowdSet.GetPreActionClip(relationFromMainPlayer);
    }

    public AudioClip[] CollisionAllFx(string nFirstMaterial, string nSecondMaterial)
	{
		return CollisionAllFx(nFirstMaterial.GetHashCode(), nSecondMaterial.GetHashCode());
	}
	
	/// <summary>
	/// The key is the plain sum of the two hashes, so argument order doesn't matter: (a, b) and (b,
	/// a) hit the same entry.
	/// </summary>
	public AudioClip[] CollisionAllFx(int nFirstMatHash, int nSecondMatHash)
	{
		int corePairId = nFirstMatHash + nSecondMatHash;
		
		if(FxOnCollision.ContainsKey(corePairId))
			return FxOnCollision[corePairId].audioFx;
		
		return null;
	}
	
	public AudioClip CollisionFx(string nFirstMaterial, string nSecondMaterial)
	{
		return CollisionFx(nFirstMaterial.GetHashCode(), nSecondMaterial.GetHashCode());
	}
	
	public AudioClip CollisionFx(int nFirstMatHash, int nSecondMatHash)
	{
		int corePairId = nFirstMatHash + nSecondMatHash; 
		
		if(FxOnCollision.ContainsKey(corePairId))
			return FxOnCollision[corePairId].NextClip();
		
		return null;
	}

    /// <summary>
    /// Walks a two-level collector. Each first-level key names material A and must hold a
    /// collector, or the cast throws; each of its child keys names material B and holds the clips
    /// for that pair.
    /// </summary>
    public void AddOrReplaceCollisionsFx(AudioSet.AudioClipsSetCollector nCollisions, bool nIsSpecific)
    {
        int key1, key2;
        string key1str, key2str;
        AudioSet.AudioClipsSetCollector set;
        AudioClip[] clipSet;
        for (int key1Idx = 0; key1Idx < nCollisions.ChildCount(); key1Idx++) {
            key1 = nCollisions.Keys[key1Idx];
            key1str = nCollisions.KeysStr[key1Idx];
            set = (AudioSet.AudioClipsSetCollector)nCollisions[key1];
            for (int key2Idx = 0; key2Idx < set.ChildCount(); key2Idx++) {
                key2 = set.Keys[key2Idx];
                key2str = set.KeysStr[key2Idx];
                clipSet = set[key2].Clips();
                AddOrReplaceCollisionFx(key1str, key2str, clipSet, nIsSpecific);
            }
        }
    }

	/// <summary>
	/// On first add, the same pair object is also stored under keys where one or both names end in
	/// " (Instance)", so lookups using such suffixed names find it. For "Ball" and "Grass" that
	/// gives hash(Ball)+hash(Grass), hash(Ball (Instance))+hash(Grass), hash(Ball)+hash(Grass
	/// (Instance)) and the sum of both suffixed hashes.
	/// </summary>
	public void AddOrReplaceCollisionFx(string nKeyA, string nKeyB, AudioClip[] nSet, bool isSpecific = false)
	{
		int corePairA = nKeyA.GetHashCode() + nKeyB.GetHashCode();
		int corePairAInst = (nKeyA+" (Instance)").GetHashCode();
		int corePairBInst = (nKeyB+" (Instance)").GetHashCode();
			
		if(!FxOnCollision.ContainsKey(corePairA))
		{
			MaterialPairToAudioClipsSet newSet = new MaterialPairToAudioClipsSet(nKeyA, nKeyB, nSet);
			FxOnCollision.Add(corePairA, newSet);
			FxOnCollision[corePairAInst + nKeyB.GetHashCode()] = newSet;
			// When both names are equal, the two mixed keys are the same and would be set twice.
			if(nKeyA.GetHashCode() + corePairBInst != corePairAInst + nKeyB.GetHashCode())
			{
				// Different pairs whose hash sums collide overwrite each other here.
				FxOnCollision[nKeyA.GetHashCode() + corePairBInst] = newSet;
			}
			FxOnCollision[corePairAInst + corePairBInst] = newSet;
		}
		else
		{
			// Replacing an existing pair updates only the plain-name key; the suffixed keys keep
			// the object stored on first add.
			FxOnCollision[corePairA] = new MaterialPairToAudioClipsSet(nKeyA, nKeyB, nSet);
		}
		
		// Only the plain-name key is marked, so an unload drops that key and leaves the suffixed
		// ones.
		if(isSpecific)
		{
			if(!FxOnCollisionGroundDep.Contains(corePairA))
				FxOnCollisionGroundDep.Add(corePairA);
		}
		else
		{
			if(FxOnCollisionGroundDep.Contains(corePairA))
				FxOnCollisionGroundDep.Remove(corePairA);
		}
	}
    
	public void AddOrReplaceEventsFx(AudioSet.AudioClipsSetCollector nEvents, bool nIsSpecific)
	{
		int key;
		AudioClip[] set;
		for(int i = 0 ; i < nEvents.ChildCount() ; i++)
		{
			key = nEvents.Keys[i];
			set = nEvents[key].Clips();
			AddOrReplaceEventFx(key, set, nIsSpecific);
		}
	}

	public void AddOrReplaceEventFx(string nKey, AudioClip[] nSet, bool isSpecific = false)
	{
		int key = nKey.GetHashCode();
        AddOrReplaceEventFx(key, nSet, isSpecific);
	}

    /// <summary>
    /// Adding or replacing resets the cycle index to 0; isSpecific true marks the key for removal
    /// on unload, and false clears an existing mark.
    /// </summary>
    public void AddOrReplaceEventFx(int nKey, AudioClip[] nSet, bool isSpecific = false) {

        int key = nKey;

        if (!FxOnEvent.ContainsKey(key))
        {
            FxOnEvent.Add(key, nSet);
            mEventIndexes.Add(key, 0);
        }
        else
        {
            FxOnEvent[key] = nSet;
            mEventIndexes[key] = 0;
        }

        if (isSpecific)
        {
            if (!FxOnEventGroundDep.Contains(key))
                FxOnEventGroundDep.Add(key);
        }
        else
        {
            if (FxOnEventGroundDep.Contains(key))
                FxOnEventGroundDep.Remove(key);
        }
    }

	public void RemoveEventFx(string nKey)
	{
		RemoveEventFx(nKey.GetHashCode());
	}
	
	public void RemoveEventFx(int nKey)
	{		
		FxOnEvent.Remove(nKey);
		mEventIndexes.Remove(nKey);
		if(FxOnEventGroundDep.Contains(nKey))
			FxOnEventGroundDep.Remove(nKey);
	}
	
	public void RemoveCollisionFx(string nMatA, string nMatB)
	{
		RemoveCollisionFx(nMatA.GetHashCode() + nMatB.GetHashCode());
	}
	
	public void RemoveCollisionFx(int nKey)
	{
		FxOnCollision.Remove(nKey);
		if(FxOnCollisionGroundDep.Contains(nKey))
			FxOnCollisionGroundDep.Remove(nKey);
	}
	
	/// <summary>
	/// Calls Clear on CrowdSet, so a crowd set must have been loaded. It then removes every marked
	/// key and its cycle index from the collision and event tables before clearing the marks.
	/// </summary>
	public void UnloadStadiumSounds()
	{		
		CrowdSet.Clear();
		
		for(int i = 0 ; i < FxOnCollisionGroundDep.Count ; i++)
		{
			FxOnCollision.Remove(FxOnCollisionGroundDep[i]);
		}
		FxOnCollisionGroundDep.Clear();
		
		for(int i = 0 ; i < FxOnEventGroundDep.Count ; i++)
		{
			FxOnEvent.Remove(FxOnEventGroundDep[i]);
            mEventIndexes.Remove(FxOnEventGroundDep[i]);
		}
		FxOnEventGroundDep.Clear();
	}
}

/*
 * Holds the clips for one pair of material names. The constructor orders the names by hash, so (A,
 * B) and (B, A) yield the same MaterialA, MaterialB and ID, the sum of both hashes; clips come out
 * at random or in turn.
 */
using UnityEngine;

public class MaterialPairToAudioClipsSet
{
    public MaterialPairToAudioClipsSet(string matA, string matB, AudioClip[] audio)
    {
		if(matA.GetHashCode() < matB.GetHashCode())
		{
        	materialA = matA;
        	materialB = matB;
		}
		else
		{
        	materialA = matB;
        	materialB = matA;
		}
        
        HashA = materialA.GetHashCode();
        HashB = materialB.GetHashCode();
        ID = HashA + HashB;
        audioFx = audio;
    }
    
    string materialA;
    string materialB;
	int indexLastItem = -1;
    
    public int ID { get; private set; }
    public string MaterialA
    { get {return materialA ;}}
    public string MaterialB
    { get { return materialB; } }
    
    public int HashA { get; private set; }
    public int HashB { get; private set; }
    
    public AudioClip[] audioFx { get; private set; }
    
    public void ClearClips()
    {
        for (int i = 0; i < audioFx.Length; i++)
        {
            audioFx[i] = null;
        }
    }

    public AudioClip RandomClip()
    {
        return audioFx[UnityEngine.Random.Range(0, audioFx.Length)];
    }
	
	/// <summary>
	/// Pre-increments from -1, so the first call returns index 0; with 3 clips, calls give 0, 1, 2,
	/// 0.
	/// </summary>
	public AudioClip NextClip()
    {
        return audioFx[++indexLastItem%audioFx.Length];
    }
}

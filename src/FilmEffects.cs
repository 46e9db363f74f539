/*
 * Each frame, packs vignetting opacity, grain opacity, grain tiling and a jittered grain offset
 * into one global vector, which any shader can read as filmEffectsParams.
 */
using UnityEngine;

public class FilmEffects : MonoBehaviour 
{
	public float VignettingOpacity = 0.75f;
	public float GrainOpacity = 0.25f;
	public float GrainTiling = 4;
	public int GrainFramesUpdate = 8;
	
	private int grainUpdate = 0;
	private float offset=0;
	
	Vector4 shaderParams = new Vector4(0.75f,0.25f,4,0);
	
	// Use this for initialization
	void Start () 
	{
				
	}
	
	// Update is called once per frame
	void Update () 
	{
		grainUpdate ++;
		// With the default of 8, the offset in w is re-rolled every eighth frame, so the grain
		// jumps by up to one tile.
		if (grainUpdate>=GrainFramesUpdate)
		{
			offset = Random.Range(0.0f,1.0f);			
			grainUpdate = 0;
		}
		
		shaderParams.x = VignettingOpacity;
		shaderParams.y = GrainOpacity;
		shaderParams.z = GrainTiling;
		shaderParams.w = GrainTiling* offset;
		
		Shader.SetGlobalVector("filmEffectsParams",shaderParams);		
	}
}

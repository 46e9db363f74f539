/*
 * Per-setting hooks: OnBakeBegin prepares the shared setting before rendering, and OnBakeComplete
 * post-processes the baked texture.
 */
using UnityEngine;

public abstract class BakingHandler 
{
	public abstract void OnBakeBegin(Texture[] masks, Texture[] normals, BakingSetting bakingSetting, BakeParams bakeParams);
	public abstract void OnBakeComplete(BakingSetting bakingSetting, BakeParams bakeParams, Texture2D texture);
}

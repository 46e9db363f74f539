/*
 * Builds a procedural gradient texture for a UITexture. Create allocates a square texture, the
 * mask is copied into an [x][y] matrix, WritePixels paints into a second matrix, and the result is
 * flattened, uploaded and assigned to the target's UITexture. Subclasses replace WritePixels; the
 * base version fills the square with diagonal lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GradientTexture : MonoBehaviour
{
	public int textureSize = 256;
	public Texture2D maskTexture;
	public Gradient gradientColor;
	public GameObject target;

	protected Texture2D proceduralGradientTexture;

	public void Create(){
		this.proceduralGradientTexture = new Texture2D (textureSize, textureSize);
		CreateTexture ();
	}
	
	public void Destroy(){
		target.GetComponent<UITexture>().mainTexture = null;
		proceduralGradientTexture = null;
		Resources.UnloadUnusedAssets ();
	}
	
	void Update ()
	{
	}

	/// <summary>
	/// maskTexture must be textureSize × textureSize pixels, and pixels that WritePixels never
	/// touches stay transparent black.
	/// </summary>
	private void CreateTexture ()
	{
		Color[][] pixels = TextureTools.CreateColorMatrix (textureSize);
		Color[][] maskPixels = TextureTools.ColorArrayToMatrix (maskTexture.GetPixels (), textureSize);

		WritePixels (ref this.proceduralGradientTexture, ref pixels, ref maskPixels);
		
		//write texture pixels
		Color[] pix=TextureTools.ColorMatrixToArray (pixels, textureSize);
		
		this.proceduralGradientTexture.SetPixels (pix);
		this.proceduralGradientTexture.filterMode = FilterMode.Bilinear;
		this.proceduralGradientTexture.wrapMode = TextureWrapMode.Clamp;
		this.proceduralGradientTexture.Apply ();
		
		target.GetComponent<UITexture>().mainTexture = this.proceduralGradientTexture;
	}

	/// <summary>
	/// Both loops draw lines of slope -1. LineTop runs from (x, size) to (size, x) and covers the
	/// upper-right triangle, while LineBot runs from (0, x) to (x, 0) and covers the lower-left
	/// one.
	/// </summary>
	protected virtual void WritePixels (ref Texture2D texture, ref Color[][] pixels, ref Color[][] maskPixels)
	{
		for (int x = 0; x < textureSize; x++) {
			LineTop (x, textureSize, textureSize, x, ref proceduralGradientTexture, ref pixels, ref maskPixels);
		}
		
		for (int x=textureSize; x > 0; x--) {
			LineBot (0, x, x, 0, ref proceduralGradientTexture, ref pixels, ref maskPixels);
		}
		

	}
	
	private void LineTop (int x1, int y1, int x2, int y2, ref Texture2D texture, ref Color[][] pixels, ref Color[][] maskPixels)
	{
		
		for (int x = x1; x <= x2; x++) {
			int y = y1 + ((y2 - y1) / (x2 - x1)) * (x - x1);

			if (TextureTools.isInsideBounds (x, y, textureSize)) {
				// x1 / 2 divides as integers first. For size 256, x1 = 128 gives 0.5 + 64/256 =
				// 0.75, so the upper triangle spans 0.5 to about 1.
				Color32 colorT = gradientColor.Evaluate (0.5f + (x1 / 2 / (float)textureSize));
				
				colorT.a = (byte)(colorT.a * maskPixels [x] [y].a);
				
				
				pixels [x] [y] = colorT;
			}
		}
	}
	
	private void LineBot (int x1, int y1, int x2, int y2, ref Texture2D texture, ref Color[][] pixels, ref Color[][] maskPixels)
	{
		for (int x = x1; x <= x2; x++) {
			int y = y1 + ((y2 - y1) / (x2 - x1)) * (x - x1);
			
			if (TextureTools.isInsideBounds (x, y, textureSize)) {
				// The lower triangle uses 0..0.5: x2 = 256 gives 0.5, and x2 = 1 gives 0 because 1
				// / 2 is 0.
				Color32 colorT = gradientColor.Evaluate (x2 / 2 / (float)textureSize);
				colorT.a = (byte)(colorT.a * maskPixels [x] [y].a);
				
				pixels [x] [y] = colorT;
			}
		}
	}

	private void AddColorPosition (ref List<float> list, float val)
	{
		if (!list.Contains (val))
			list.Add (val);
	}

	/// <summary>
	/// Returns the color key times scaled to 0..50, plus 0 and 100, without duplicates and in
	/// ascending order; keys at times 0 and 1 give [0, 50, 100].
	/// </summary>
	public List<float> GetKeysPosition ()
	{
		List<float> keys = new List<float>();
		AddColorPosition (ref keys, 0);
		for (int i = 0; i < gradientColor.colorKeys.Length; i++) {
			float position = gradientColor.colorKeys [i].time * 100 / 2f;
			AddColorPosition (ref keys, position);
		}
		AddColorPosition (ref keys, 100);
		keys.Sort (delegate(float a, float b) {
			if (a < b)
				return -1;
			if (a > b)
				return 1;
			return 0;
				});
		return keys;
	}
}

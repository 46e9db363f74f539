/*
 * Static helpers for the gradient textures: clearing texture pixels, bounds checks, and converting
 * between Unity's flat pixel arrays and [x][y] color matrices.
 */
using UnityEngine;

public class TextureTools : MonoBehaviour{
	static Color32 empty = new Color32(0, 0, 0, 0);

	public static void CleanTexture (ref Texture2D texture, int textureSize)
	{
		for (int i = 0; i < textureSize; i++) {
			for (int j = 0; j < textureSize; j++) {
				texture.SetPixel (i, j, empty);
			}
		}
		texture.Apply ();
	}
	
	public static void CleanBorders (ref Texture2D texture, int textureSize)
	{
		for (int i = 0; i < textureSize; i++) {
			texture.SetPixel (i, 0, empty);
			texture.SetPixel (i, textureSize - 1, empty);
			
			texture.SetPixel (0, i, empty);
			texture.SetPixel (textureSize - 1, i, empty);
		}
		
		texture.Apply ();
	}

	public static Color[][] CreateColorMatrix (int textureSize)
	{
		Color[][] pixels = new Color[textureSize][];
		for (int i = 0; i < pixels.Length; i++) {
			pixels [i] = new Color[textureSize];
		}
		return pixels;
	}

	public static bool isInsideBounds (int x, int y, int textureSize)
	{
		// Both bounds are strict, so row 0 and column 0 count as outside; for size 256 only 1..255
		// pass.
		if (x < textureSize && x > 0 && y < textureSize && y > 0) {
			return true;
		}
		return false;
	}

	public static Color[] ColorMatrixToArray (Color[][] pixels, int textureSize)
	{
		Color[] pComp = new Color[textureSize * textureSize];
		
		int k = 0;
		// The outer loop is y and the inner one x, which lays rows out left to right and bottom to
		// top, the order Texture2D.GetPixels and SetPixels use. matrix[3][1] in a size-256 texture
		// lands at 1 × 256 + 3 = 259.
		for (int i=0; i<textureSize; ++i) {
			for (int j=0; j<textureSize; ++j) {
				pComp [k++] = pixels [j] [i];
			}
		}
		return pComp;
	}

	public static Color[][] ColorArrayToMatrix (Color[] pix, int textureSize)
	{
		Color[][] pixels = CreateColorMatrix (textureSize);
		int k = 0;
		for (int i=0; i<textureSize; ++i) {
			for (int j=0; j<textureSize; ++j) {
				pixels [j] [i] = pix [k++];
			}
		}
		return pixels;
	}
}

/*
 * Uses the same diagonal-line fill as the base texture, but both triangles map the gradient over
 * its full 0..1 range, peaking on the anti-diagonal and falling to 0 toward the corners (0,0) and
 * (size,size).
 */
using UnityEngine;

public class MirrorGradientTexture : GradientTexture
{
	#region functions
	
	protected override void WritePixels (ref Texture2D texture, ref Color[][] pixels, ref Color[][] maskPixels)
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
				// With size 256, x1 = 0 gives 1, x1 = 128 gives (0.5 - 64/256) × 2 = 0.5, and x1 =
				// 255 gives about 0.008; x1 / 2 divides as integers first.
				Color32 colorT = gradientColor.Evaluate ((0.5f - (x1 / 2 / (float)textureSize)) * 2);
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
				// x2 = 256 gives 1 on the anti-diagonal, and x2 = 1 gives 0 because 1 / 2 is 0.
				Color32 colorT = gradientColor.Evaluate ((x2 / 2 / (float)textureSize) * 2);
				colorT.a = (byte)(colorT.a * maskPixels [x] [y].a);
				
				pixels [x] [y] = colorT;
			}
		}
	}
	
	#endregion
}

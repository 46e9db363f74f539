/*
 * Fills the texture with a gradient swept around a circle or arc: each radius is traced in small
 * angle steps, and each pixel it hits takes the gradient color for its angle, with its alpha
 * scaled by the mask alpha.
 */
using UnityEngine;

public class CircularGradientTexture : GradientTexture
{
	public int x = 128;
	public int y = 128;
	public int maxR = 256;
	public float dAdd = 0.002f;
	public float degOfCircle = 360;
	public float circleStart = 0;


	#region functions

	protected override void WritePixels (ref Texture2D a, ref Color[][] pixels, ref Color[][] maskPixels)
	{
		DrawCircle (x, y, maxR,ref a, ref pixels, ref maskPixels);
	}

	
	#endregion

	#region doCircle

	private void DrawCircle (int rx, int ry, int maxR, ref Texture2D texture, ref Color[][] pixels, ref Color[][] maskPixels)
	{
		// Angle 0 points along +y and grows toward +x. With the defaults, a 360 degree sweep at
		// 0.002 radians takes about 3142 samples per radius, and a pixel hit more than once keeps
		// the last color.
		for (int r = 0; r < maxR; r++) { 

			float degreeRad = degOfCircle * Mathf.Deg2Rad;
			float circleStartRad = circleStart * Mathf.Deg2Rad;
			
			for (float d = circleStartRad; d < circleStartRad + degreeRad; d += dAdd) { 
				
				// Converts polar to cartesian
				float x1 = rx + Mathf.Sin (d) * r;
				float y1 = ry + Mathf.Cos (d) * r;
				
				// A 0..1 fraction of the sweep. For example, halfway through a
				// 360 degree sweep gives 0.5.
				float sweepFraction = (d - circleStartRad) / degreeRad;
				Color color = gradientColor.Evaluate (sweepFraction);
				
				if (TextureTools.isInsideBounds ((int)x1, (int)y1, textureSize)) {
					color.a = color.a * maskPixels [(int)x1] [(int)y1].a;
					pixels [(int)x1] [(int)y1] = color;
				}
			}
		}
	}

	#endregion

}

/*
 * Blends two matrices element by element; Mathf.Lerp clamps time to 0–1.
 */
using UnityEngine;

public static class Matrix4x4Extension
{
	public static Matrix4x4 MatrixLerp (Matrix4x4 from, Matrix4x4 to, float time)
	{
		Matrix4x4 ret;
		ret = new Matrix4x4 ();
				
		for (int i = 0; i < 16; i++)
			ret [i] = Mathf.Lerp (from [i], to [i], time);

		return ret;
	}
}

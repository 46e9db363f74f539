/*
 * Wraps a native SIMD library that blends and displaces vertex arrays, exposing static methods
 * that take managed Vector3 arrays. Each wrapper passes the first element of each array by ref, so
 * the native side receives the array's start address and works on contiguous vertices, writing
 * into the result array. Init sets up the native state once and records it in a static flag, which
 * callers such as the blending component check first.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public static class BSPlugin
{
	[DllImport ("SIMDBlendshape")]
	private static extern void _Init_SIMDBSPlugin ();

	[DllImport ("SIMDBlendshape")]
	private static extern bool _BlendShapeProcedure (ref Vector3 resultVerts, ref Vector3 meshA, ref Vector3 meshB, int resultVertCount, float blend);

	[DllImport ("SIMDBlendshape")]
	private static extern void _BlendTriShapeProcedure (ref Vector3 resultVerts, ref Vector3 meshA, ref Vector3 meshB, ref Vector3 meshC, int resultVertCount, float blend, float blend2);

	[DllImport ("SIMDBlendshape")]
	private static extern void _DisplaceMesh (ref Vector3 resultVerts, ref Vector3 meshA, ref Vector3 displacements, int numDisplacements, int resultVertCount);

	private static bool initialized = false;

	public static bool IsInitialized {
		get{ return initialized; }
	}

	public static void Init ()
	{
		if (!initialized) {
			_Init_SIMDBSPlugin ();
		}
		initialized = true;
	}

	public static void BlendShapeProcedure (Vector3[] startVertices, Vector3[] endVertices, Vector3[] newVertices,
		float interpolation)
	{

		// The count passed is newVertices.Length, so both source arrays need at least that many
		// entries; an empty array throws on the [0] index before the native call.
		_BlendShapeProcedure (ref newVertices [0], ref (startVertices [0]), ref (endVertices [0]), newVertices.Length, interpolation);
	}

	public static void BlendTriShapeProcedure (Vector3[] resultVerts, Vector3[] meshA, Vector3[] meshB, Vector3[] meshC,
		float blend, float blend2)
	{

		_BlendTriShapeProcedure (ref resultVerts [0], ref meshA [0], ref meshB [0], ref meshC [0], resultVerts.Length, blend, blend2);
	}

	public static void DisplaceMesh (Vector3[] resultVerts, Vector3[] originalVertices, Vector3[] displacements, int numDisplacements)
	{
		if (numDisplacements > 0) {
			_DisplaceMesh (ref resultVerts [0], ref (originalVertices [0]), ref (displacements [0]), numDisplacements, originalVertices.Length);
		} else {
			// Copies the original vertices into the caller's resultVerts array
			// in this branch.
			System.Array.Copy (originalVertices, resultVerts, originalVertices.Length);
			_DisplaceMesh (ref resultVerts [0], ref (originalVertices [0]), ref (originalVertices [0]), numDisplacements, originalVertices.Length);
		}
	}
}

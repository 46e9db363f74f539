/*
 * Blends vertex positions between two meshes into a private copy of the start mesh, recomputing
 * only when BlendValue is set.
 */
using UnityEngine;

/*
 * credits: http://forum.unity3d.com/threads/17615-Script-Blend-Shape
 */

[ExecuteInEditMode]
public class SimpleBlendshape : MonoBehaviour
{
	[SerializeField]
	Mesh meshStart;
	[SerializeField]
	Mesh meshEnd;
	[SerializeField]
	MeshFilter filter;
	[Range(0f,1f)]
	[SerializeField]
	float blendValue;
	[SerializeField]
	Material material;

	Vector3[] vertStart;
	Vector3[] vertEnd;
	Mesh meshResult;
	float maxLength = 1f;
	float minLength;

	Vector3[] vertUpdate;

	public float BlendValue {
		set {
			blendValue = value;
			UpdateBlend ();
		}
	}

	/// ARROW FUNCTIONS

	float len;

	public void SetLength (float length)
	{
		// The new length takes effect at the next BlendValue set.
		len = length;
	}

	public float Length {
		get {
			return len;
		}
	}

	public float MaxArrowLength {
		get {
			return maxLength;
		}
	}

	void Awake ()
	{
		// The copy keeps the meshStart asset unchanged; Awake must run before BlendValue is set,
		// because it fills the vertex arrays.
		meshResult = (Mesh)Instantiate (meshStart);
		filter.sharedMesh = meshResult;
		meshResult.MarkDynamic ();

		vertStart = meshStart.vertices;
		vertEnd = meshEnd.vertices;
		vertUpdate = meshResult.vertices;
		enabled = false;
	}

	void UpdateBlend ()
	{
		for (int i = 0; i < vertUpdate.Length; i++) {
			// The weight is blendValue*len: len 0 keeps vertStart, while blendValue 0.5 with len 1
			// gives the midpoint.
			vertUpdate [i] = vertStart [i] * (1 - blendValue * len) + vertEnd [i] * (len * blendValue);
		}
		material.SetFloat ("_gradientValue", blendValue);
		meshResult.vertices = vertUpdate;
	}

}

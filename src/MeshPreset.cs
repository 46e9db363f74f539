/*
 * An asset holding an id and five LOD meshes; ToArray returns them A through E, null slots
 * included.
 */
using UnityEngine;

public class MeshPreset : ScriptableObject
{
	public string id;
	public Mesh lodA;
	public Mesh lodB;
	public Mesh lodC;
	public Mesh lodD;
	public Mesh lodE;

	//FA RETURN DEGLI LODS IN ORDINE
	public Mesh[] ToArray()
	{
		Mesh[] ret = new Mesh[5];
		ret[0] = lodA;
		ret[1] = lodB;
		ret[2] = lodC;
		ret[3] = lodD;
		ret[4] = lodE;
		return ret;
	}
}

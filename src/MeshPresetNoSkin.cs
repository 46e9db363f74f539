using UnityEngine;

public class MeshPresetNoSkin : MeshPreset
{
	public Mesh lodANoSkin;
	public Mesh lodBNoSkin;
	public Mesh lodCNoSkin;
	public Mesh lodDNoSkin;
	public Mesh lodENoSkin;

	//FA RETURN DEGLI ARRAY DI LODS NOSKIN IN ORDINE
	public Mesh[] ToArrayNoSkin()
	{
		Mesh[] ret = new Mesh[5] ;
		ret[0] = lodANoSkin;
		ret[1] = lodBNoSkin;
		ret[2] = lodCNoSkin;
		ret[3] = lodDNoSkin;
		ret[4] = lodENoSkin;
		
		return ret;
	}
}

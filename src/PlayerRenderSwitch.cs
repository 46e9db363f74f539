/*
 * Switches the player between skinned and non-skinned rendering by enabling one set of renderers,
 * LOD and shading components and disabling their counterparts. isSkinned starts false in Awake,
 * but no component is changed until SetSkinnig is called.
 */
using UnityEngine;

public class PlayerRenderSwitch : MonoBehaviour
{	
	[SerializeField] private SkinnedMeshRenderer[] withSkin;
	[SerializeField] private MeshRenderer[] withoutSkin;
	[SerializeField] private LodSkinnedMesh[] withLodSkin;
	[SerializeField] private LodMesh[] withoutLodSkin;
	[SerializeField] private SkinnedMeshShading[] withShadingSkin;
	[SerializeField] private MeshShading[] withoutShadingSkin;
	
	private bool isSkinned;
	
	void Awake()
	{
		this.enabled = false;
		isSkinned = false;
	}
	
	public bool IsSkinned { get { return isSkinned; } }
	
	/// <summary>
	/// True enables every with* entry and disables every without* entry; false does the reverse.
	/// All six arrays must be assigned and free of nulls.
	/// </summary>
	public void SetSkinnig(bool iOnOff)
	{
		isSkinned = iOnOff;
		
		for (int i = 0; i < withSkin.Length; i++)
		{
			withSkin[i].enabled = iOnOff;
		}

		for (int i = 0; i < withoutSkin.Length; i++)
		{
			withoutSkin[i].enabled = !iOnOff;
		}
		
		for (int i = 0; i < withLodSkin.Length; i++)
		{
			withLodSkin[i].enabled = iOnOff;
		}
		
		for (int i = 0; i < withoutLodSkin.Length; i++)
		{
			withoutLodSkin[i].enabled = !iOnOff;
		}

		for (int i = 0; i < withShadingSkin.Length; i++)
		{
			withShadingSkin[i].enabled = iOnOff;
		}
		
		for (int i = 0; i < withoutShadingSkin.Length; i++)
		{
			withoutShadingSkin[i].enabled = !iOnOff;
		}
	}
}

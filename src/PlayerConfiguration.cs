/*
 * Keeps references to the player model's renderers and applies appearance changes to them: shirt,
 * shoes, skin, hair and atlas materials, hair and combined-skin meshes with their LOD arrays, a
 * number texture, and a vertical scale for height. Awake caches the SkinnedMeshShading or
 * MeshShading component of each assigned renderer and then disables this component, so everything
 * here runs only when callers invoke the setters. The material setters write the renderer's shared
 * material and also pass the same material to the cached shading component, so Awake must have run
 * first. Visibility is handed off to PlayerRenderersCtrl.
 */
using UnityEngine;

/// <summary>
/// Register mesh renderer of player
/// </summary>
public class PlayerConfiguration : MonoBehaviour
{
	public SkinnedMeshRenderer bodyRenderer;
	public SkinnedMeshRenderer shoesRenderer;
	public SkinnedMeshRenderer skinRenderer;
	public SkinnedMeshRenderer headRenderer;
	public SkinnedMeshRenderer hairRenderer;
	public SkinnedMeshRenderer numberRenderer;

	/// <summary>
	/// Returned by RenderersCtrl and used by SetRender without a null check, so it has to be
	/// assigned in the inspector.
	/// </summary>
	[SerializeField] private PlayerRenderersCtrl playerRenderersCtrl;

	public Transform centerTarget;

	/// <summary>
	/// The combined and non-skinned renderers are optional: the mesh and atlas methods check each
	/// for null before touching it.
	/// </summary>
	public SkinnedMeshRenderer combinedSkinnedRenderer;
	public MeshRenderer combinedNoSkinnedRenderer;
	public MeshRenderer hairNoSkinRenderer;

	/// <summary>
	/// Filled in Awake from the renderer of the same body part; stays null when that renderer is
	/// unassigned or has no such component.
	/// </summary>
	private SkinnedMeshShading bodyMeshShading;
	private SkinnedMeshShading shoesMeshShading;
	private SkinnedMeshShading skinMeshShading;
	private SkinnedMeshShading headMeshShading;

	private SkinnedMeshShading combinedSkinnedMeshShading;
	private MeshShading combinedNoSkinnedMeshShading;

	public Transform targetWaist;
	public Transform targetHead;

    /// <summary>
    /// When false, SetAtlas leaves the combined renderers' current material in place but still
    /// hands the new copy to the shading components.
    /// </summary>
    [SerializeField]
	private bool createAtlasMaterialInstance = true;
	
	public PlayerRenderersCtrl RenderersCtrl
	{
		get { return playerRenderersCtrl; }
	}
	
	void Awake()
	{
		bodyMeshShading = bodyRenderer != null ? bodyRenderer.GetComponent<SkinnedMeshShading>() : null;
		shoesMeshShading = shoesRenderer != null ? shoesRenderer.GetComponent<SkinnedMeshShading>() : null;
		skinMeshShading = skinRenderer != null ? skinRenderer.GetComponent<SkinnedMeshShading>() : null;
		headMeshShading = headRenderer != null ? headRenderer.GetComponent<SkinnedMeshShading>() : null;

		combinedSkinnedMeshShading = combinedSkinnedRenderer != null ? combinedSkinnedRenderer.GetComponent<SkinnedMeshShading>() : null;
		combinedNoSkinnedMeshShading = combinedNoSkinnedRenderer != null ? combinedNoSkinnedRenderer.GetComponent<MeshShading>() : null;
		
		// The public methods still work while disabled; disabling only stops Unity's per-frame
		// callbacks.
		this.enabled = false;
	}
	
	/// <summary>
	/// Swaps in a combined skinned renderer at runtime and looks its shading component up again.
	/// The field is cleared first, so a null argument or a renderer without SkinnedMeshShading
	/// leaves it null, and SetAtlas then skips it.
	/// </summary>
	public void SetCombinedSkinnedRenderer(SkinnedMeshRenderer combSkinnedRend)
	{
		combinedSkinnedRenderer = combSkinnedRend;
		combinedSkinnedMeshShading = null;

		if (combinedSkinnedRenderer != null)
		{
			combinedSkinnedMeshShading = combinedSkinnedRenderer.gameObject.GetComponent<SkinnedMeshShading>();
		}
	}
	
	public void SetRender(bool b)
	{
		playerRenderersCtrl.SetVisible(b);
	}
		
	/// <summary>
	/// Only the Y scale changes; X and Z keep their current values. The mapping from a normalized
	/// height to a model scale comes from StaticConf.Player.
	/// </summary>
	public void SetPlayerHeight(float normalizedHeight)
	{
		Vector3 scale = gameObject.transform.localScale;
		scale.y = StaticConf.Player.HeightNormalizedScaleToModelScale(normalizedHeight);
		gameObject.transform.localScale = scale;
	}
	
	/// <summary>
	/// Undoes SetPlayerHeight by setting Y back to 1 while keeping X and Z.
	/// </summary>
	public void ResetPlayerHeight()
	{
		Vector3 scale = gameObject.transform.localScale;
		scale.y = 1.0f;
		gameObject.transform.localScale = scale;
	}
	
	/// <summary>
	/// lods is the whole LOD chain and lod is the index shown right away. The chain is copied into
	/// the LOD component of each hair renderer, and a null at lods[lod] deactivates both hair
	/// objects. The skinned hair renderer needs a LodSkinnedMesh, and the non-skinned one needs a
	/// MeshFilter and a LodMesh.
	/// </summary>
	public void SetHairMesh(Mesh[] lods, int lod)
	{
		hairRenderer.sharedMesh = lods[lod];

		if (hairNoSkinRenderer != null)
		{
			hairNoSkinRenderer.gameObject.GetComponent<MeshFilter>().mesh = lods[lod];
		}

		LodSkinnedMesh lodSkinnedMesh = hairRenderer.GetComponent<LodSkinnedMesh>();
		
		// Only slots that exist in both arrays are replaced. For example, with 3 LOD slots and 2
		// meshes, slots 0 and 1 get the new meshes and slot 2 keeps its old one.
		for (int i = 0; i < lodSkinnedMesh.lodMeshes.Length; i++)
		{
			if (i < lods.Length)
			{
				lodSkinnedMesh.lodMeshes[i] = lods[i];
			}
		}
		
		if (hairNoSkinRenderer != null)
		{
			LodMesh lodMesh = hairNoSkinRenderer.gameObject.GetComponent<LodMesh>();

			for (int i = 0; i < lodMesh.lodMeshes.Length; i++)
			{
				if (i < lods.Length)
				{
					lodMesh.lodMeshes[i] = lods[i];
				}
			}
		}

		// Enable or disable hair render
		if (lods[lod] == null)
		{
			if (hairRenderer != null) hairRenderer.gameObject.SetActive(false);
			if (hairNoSkinRenderer != null) hairNoSkinRenderer.gameObject.SetActive(false);
		}
		else
		{
			if (hairRenderer != null) hairRenderer.gameObject.SetActive(true);
			if (hairNoSkinRenderer != null) hairNoSkinRenderer.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// The material goes to both hair renderers. RenderQueue.ApplyRenderQueue is called afterwards,
	/// so it runs with the new material already in place.
	/// </summary>
	public void SetHair(Material hairMat, Color hairColor)
	{
		hairRenderer.sharedMaterial = hairMat;

		if (hairNoSkinRenderer != null)
		{
			hairNoSkinRenderer.sharedMaterial = hairMat;
		}
		
		RenderQueue rq = hairRenderer.GetComponent<RenderQueue>();
		
		if (rq != null)
		{
			rq.ApplyRenderQueue();
		}
	}
	
	/// <summary>
	/// Skin and head share one material, and both cached shading components must exist or this
	/// throws.
	/// </summary>
	public void SetSkin(Material skinMat)
	{
		skinRenderer.sharedMaterial = skinMat;
		headRenderer.sharedMaterial = skinMat;
		skinMeshShading.SetMaterialInstance(skinMat);
		headMeshShading.SetMaterialInstance(skinMat);
	}

	/// <summary>
	/// Element 0 of each array is shown right away, and the arrays fill the LOD slots as far as
	/// both lengths allow. skinMeshNoSkinning is read only when the non-skinned combined renderer
	/// is assigned.
	/// </summary>
	public void SetSkinMesh(Mesh[] skinMesh, Mesh[] skinMeshNoSkinning)
	{
		if (combinedSkinnedRenderer != null)
		{
			combinedSkinnedRenderer.sharedMesh = skinMesh[0];

			LodSkinnedMesh lodSkinnedMesh = combinedSkinnedRenderer.GetComponent<LodSkinnedMesh>();

			for (int i = 0; i < lodSkinnedMesh.lodMeshes.Length; i++)
			{
				if (i < skinMesh.Length)
				{
					lodSkinnedMesh.lodMeshes[i] = skinMesh[i];
				}
			}
		}

		if (combinedNoSkinnedRenderer != null)
		{
			combinedNoSkinnedRenderer.gameObject.GetComponent<MeshFilter>().mesh = skinMeshNoSkinning[0];

			LodMesh lodMeshNoSkinning = combinedNoSkinnedRenderer.gameObject.GetComponent<LodMesh>();

			for (int i = 0; i < lodMeshNoSkinning.lodMeshes.Length; i++)
			{
				if (i < skinMeshNoSkinning.Length)
				{
					lodMeshNoSkinning.lodMeshes[i] = skinMeshNoSkinning[i];
				}
			}
		}
	}

	/// <summary>
	/// Reverses SetSkinMesh by nulling the shown mesh and every LOD slot on whichever combined
	/// renderers exist.
	/// </summary>
	public void UnsetSkinMesh()
	{
		if (combinedSkinnedRenderer != null)
		{
			combinedSkinnedRenderer.sharedMesh = null;
			
			LodSkinnedMesh lodSkinnedMesh = combinedSkinnedRenderer.GetComponent<LodSkinnedMesh>();
			
			for (int i = 0; i < lodSkinnedMesh.lodMeshes.Length; i++)
			{
				lodSkinnedMesh.lodMeshes[i] = null;
			}
		}
		
		if (combinedNoSkinnedRenderer != null)
		{
			combinedNoSkinnedRenderer.gameObject.GetComponent<MeshFilter>().mesh = null;

			LodMesh lodMeshNoSkinning = combinedNoSkinnedRenderer.gameObject.GetComponent<LodMesh>();

			for (int i = 0; i < lodMeshNoSkinning.lodMeshes.Length; i++)
			{
				lodMeshNoSkinning.lodMeshes[i] = null;
			}
		}
	}
	
	public void SetShirt(Material shirtMat)
	{
		bodyRenderer.sharedMaterial = shirtMat;
		bodyMeshShading.SetMaterialInstance(shirtMat);
	}
	
	/// <summary>
	/// Each call builds a new Material copied from atlasMat, so changes made through the shading
	/// components never reach the asset that was passed in. Repeated calls create a new instance
	/// each time.
	/// </summary>
	public void SetAtlas(Material atlasMat)
	{
		Material mat = new Material(atlasMat);

		if (combinedSkinnedRenderer != null && createAtlasMaterialInstance)
		{
			combinedSkinnedRenderer.sharedMaterial = mat;
		}

		if (combinedNoSkinnedRenderer != null && createAtlasMaterialInstance)
		{
			combinedNoSkinnedRenderer.sharedMaterial = mat;
		}

		if (combinedSkinnedMeshShading != null)
		{
			combinedSkinnedMeshShading.SetMaterialInstance(mat);
		}

		if (combinedNoSkinnedMeshShading != null)
		{
			combinedNoSkinnedMeshShading.SetMaterialInstance(mat);
		}
	}
	
	public void SetShoes(Material shoesMat)
	{
		shoesRenderer.sharedMaterial = shoesMat;
		shoesMeshShading.SetMaterialInstance(shoesMat);
	}
		
	/// <summary>
	/// Writes straight into the body renderer's shared material, so every renderer using that
	/// material sees the new textures.
	/// </summary>
	public void SetShirt_DEPRECATED(Texture2D mainTex, Texture2D objectTex, Texture2D tangentTex, Texture2D lookupTex)
	{
		bodyRenderer.sharedMaterial.SetTexture("_MainTex", mainTex);
		bodyRenderer.sharedMaterial.SetTexture("_ObjectTex", objectTex);
		bodyRenderer.sharedMaterial.SetTexture("_TangentTex", tangentTex);
		bodyRenderer.sharedMaterial.SetTexture("_LookUpTex", lookupTex);
	}

	/// <summary>
	/// Same as the shirt variant, but for the shoes renderer's shared material.
	/// </summary>
	public void SetShoes_DEPRECATED(Texture2D mainTex, Texture2D objectTex, Texture2D tangentTex, Texture2D lookupTex)
	{
		shoesRenderer.sharedMaterial.SetTexture("_MainTex", mainTex);
		shoesRenderer.sharedMaterial.SetTexture("_ObjectTex", objectTex);
		shoesRenderer.sharedMaterial.SetTexture("_TangentTex", tangentTex);
		shoesRenderer.sharedMaterial.SetTexture("_LookUpTex", lookupTex);
	}
	
	/// <summary>
	/// Changes the main texture on the shared material, so it affects every renderer that shares
	/// it.
	/// </summary>
	public void SetNumber(Texture2D mainTex)
	{
		numberRenderer.sharedMaterial.mainTexture = mainTex;
	}
}

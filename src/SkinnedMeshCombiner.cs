/*
 * Merges the skinned renderers in skinnedMeshArray into one skinned mesh per LOD level, and remaps
 * each part's UVs into the texture region chosen by a skin index. CombinePlayer first removes any
 * earlier result, then resets this transform to identity. It builds a child with renderer, shading
 * and LOD components, fills the LOD meshes through Combine, and registers all three with conf's
 * renderer controller under the Combined group. DeleteCombined undoes that registration and
 * destroys the child. It relies on the private fields that remember what was registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinnedMeshCombiner : MonoBehaviour {


	/// <summary>
	/// UV transform applied per vertex as uv * scale + offset.
	/// </summary>
	[System.Serializable]
	public class ScaleOffset
	{
		public Vector2 offset;
		public float scale;
	}


	/// <summary>
	/// One source part: its renderer, its LOD meshes and one ScaleOffset for each skin index.
	/// </summary>
	[System.Serializable]
	public class SkinnedMeshRenderMeshes
	{
		public SkinnedMeshRenderer smr;
		public LodSkinnedMesh lods;
		public ScaleOffset[] offset;
	}

	public SkinnedMeshRenderMeshes[] skinnedMeshArray;
	public Transform rootBone;
	public PlayerConfiguration conf;
	public AnimationClip clipToPost;
	public float[] distanceForLod;

	private GameObject objectApp;
	private SkinnedMeshRenderer combinedRenderer;
	private LodComponent combinedLod;
	private BaseMeshShading combinedShading;

	public int NumOfOffsetScale
	{
		get{ return numOfOffsetScale;}
	}

	public int NumOfLods
	{
		get{ return numOfLods;}
	}

	int numOfOffsetScale = 8;
	/// <summary>
	/// CombinePlayer builds this many LOD meshes, so each part's lods.lodMeshes needs at least this
	/// many entries.
	/// </summary>
	int numOfLods = 4;
	readonly Vector3 oneVec = Vector3.one;
	readonly Vector3 zeroVec = Vector3.zero;
	readonly Quaternion constIdentity = Quaternion.identity;

	/// <summary>
	/// Does nothing when no combined child exists, so it is safe to call first in CombinePlayer.
	/// </summary>
	public void DeleteCombined()
	{
		if (objectApp != null)
		{
			conf.combinedSkinnedRenderer.enabled = false;
			conf.SetCombinedSkinnedRenderer(null);

			conf.RenderersCtrl.RemoveRenderer(PlayerRenderersCtrl.PlayerRenderersGroup.Combined, combinedRenderer);
			conf.RenderersCtrl.RemoveLod(PlayerRenderersCtrl.PlayerRenderersGroup.Combined, combinedLod);
			conf.RenderersCtrl.RemoveShading(PlayerRenderersCtrl.PlayerRenderersGroup.Combined, combinedShading);

			combinedRenderer = null;
			combinedLod = null;
			combinedShading = null;

			Destroy(objectApp);
		}
	}

	public void CombinePlayer(int skinIndex)
	{
		// Clears the previous result so that repeated calls replace it instead of adding more
		// children and registrations.
		DeleteCombined();

		// reset transform, save current one
		Vector3 scale = transform.localScale;
		Quaternion rot = transform.rotation;
		Vector3 pos = transform.position;
		// With this object at identity, the localToWorldMatrix values that Combine reads from
		// child parts carry only their placement relative to this object.
		transform.position = zeroVec;
		transform.rotation = constIdentity;
		transform.localScale = oneVec;


		GameObject app = new GameObject();
		app.name = "CombinedRender";
		app.transform.parent = transform;

		combinedRenderer = app.AddComponent<SkinnedMeshRenderer>();
		SkinnedMeshShading shading = app.AddComponent<SkinnedMeshShading>();
		LodSkinnedMesh lod = app.AddComponent<LodSkinnedMesh>();

		// let's combine
			lod.lodMeshes = new Mesh[NumOfLods];
			lod.lodSquareDistance = distanceForLod;
			for (int lodIndex = 0; lodIndex < NumOfLods; lodIndex++)
			{
					// Every call reuses the SkinnedMeshRenderer added above, so after the loop its
					// sharedMesh is the last LOD mesh. A poseIndex of 0 skips pose baking.
					lod.lodMeshes[lodIndex] = Combine(app, 0, skinIndex, lodIndex);
			}

		conf.SetCombinedSkinnedRenderer(combinedRenderer);
		conf.combinedSkinnedRenderer.enabled = false;

		conf.RenderersCtrl.AddRenderer( PlayerRenderersCtrl.PlayerRenderersGroup.Combined, conf.combinedSkinnedRenderer );
		conf.RenderersCtrl.AddLod( PlayerRenderersCtrl.PlayerRenderersGroup.Combined, lod );
		conf.RenderersCtrl.AddShading( PlayerRenderersCtrl.PlayerRenderersGroup.Combined, shading );

		// The renderer is read back from conf after registration, so the field holds whatever conf
		// stored.
		combinedRenderer = conf.combinedSkinnedRenderer;
		combinedLod = lod;
		combinedShading = shading;

		objectApp = app;



		//restore from reset
		transform.position = pos;
		transform.rotation = rot;
		transform.localScale = scale;
	}


	public Mesh Combine(GameObject whereAddSmr, int poseIndex, int skinIndex, int lodIndex)
	{
		// Parts are combined in array order. Each part's bones are appended to boneList in that
		// same order.
		CombineInstance[] combine = new CombineInstance[skinnedMeshArray.Length];
		
		List<Transform> boneList = new List<Transform>();

		for (int i = 0; i < skinnedMeshArray.Length; i++)
		{
			SkinnedMeshRenderer smr = skinnedMeshArray[i].smr;
			Transform[] originalBindPose = smr.bones;
			for (int j = 0; j < originalBindPose.Length; j++)
			{
				boneList.Add(originalBindPose[j]);
			}
			
			Mesh currentMesh = skinnedMeshArray[i].lods.lodMeshes[lodIndex];
			// Edits go to a copy, so the UV changes below never touch the source LOD mesh.
			combine[i].mesh = (Mesh) Object.Instantiate(currentMesh);

			// baked pose mesh
			if (poseIndex > 0)
			{
				// When a pose is requested, the part's renderer is pointed at this LOD mesh. Its
				// current animated pose is then baked into the copy, replacing the copy's
				// vertices.
				smr.sharedMesh = currentMesh;
				smr.BakeMesh( combine[i].mesh );
			}
			// end baked pose mesh

			combine[i].transform = smr.transform.localToWorldMatrix;

			ScaleOffset offsetScale = skinnedMeshArray[i].offset[skinIndex];
			Vector2[] uvs = new Vector2[combine[i].mesh.uv.Length];

			//last action, change uvs
			for (int j = 0; j < uvs.Length;j++)
			{
				// Example: uv (0.5,0.5) with scale 0.25 and offset (0.75,0) becomes (0.875,0.125).
				uvs[j] = (combine[i].mesh.uv[j] * offsetScale.scale) + offsetScale.offset;
			}
			combine[i].mesh.uv = uvs;
		}
		
		SkinnedMeshRenderer smrCombiner = AddComponent<SkinnedMeshRenderer>( whereAddSmr );
		smrCombiner.sharedMesh = new Mesh();
		// Both flags are true, so all parts merge into one submesh and each part's stored matrix
		// is applied.
		smrCombiner.sharedMesh.CombineMeshes(combine,true,true);

		smrCombiner.bones = boneList.ToArray();
		smrCombiner.sharedMesh.RecalculateBounds();
		smrCombiner.rootBone = rootBone;	
		smrCombiner.sharedMesh.name = "pose_" + poseIndex + "_skin_" + skinIndex + "_combined_lod_" + lodIndex;

		return smrCombiner.sharedMesh;
	}
	
	/// <summary>
	/// Returns the existing component of that type when one exists, so repeated Combine calls share
	/// a single renderer.
	/// </summary>
	ComponentType AddComponent<ComponentType>( GameObject iObj ) where ComponentType : Component
	{
		ComponentType returnValue = iObj.GetComponent<ComponentType>();
		
		if ( returnValue == null )
		{
			returnValue = iObj.AddComponent<ComponentType>();
		}
		
		return returnValue;
	}
}

/*
 * Builds displaced vertex sets for a player's head and body and pushes them onto Blendshaper
 * components. One instance, reached through Instance, keeps the base vertex snapshots and
 * displacement containers given to Init. Selections arrive as strings and are turned into hash
 * ids. The ids are looked up in the container, and the matching sets are concatenated and passed
 * with the base vertices to BSPlugin.DisplaceMesh. The instance also clones or swaps the meshes on
 * a player's renderers and records them in one shared PlayerCustomizedWithMeshes. Init must come
 * before any Generate or Update call, since those read what it stores.
 */
using UnityEngine;
using System.Collections.Generic;


public sealed class PlayerBlendshapeManager
{
	/// <summary>
	/// One record shared by every SetPlayerMesh call: each call overwrites its player and one mesh
	/// slot and returns this same object.
	/// </summary>
	private PlayerBlendshape.PlayerCustomizedWithMeshes instantiatedPlayer = new PlayerBlendshape.PlayerCustomizedWithMeshes();

	private Blendshape.DisplacementsContainer	playerHeadBlendshapeSet;
	private Blendshape.DisplacementsContainer	playerBodyBlendshapeSet;
	private Vector3[] headBaseMeshVertices;
	private Vector3[] bodyBaseMeshVertices;

	private static readonly PlayerBlendshapeManager instance = new PlayerBlendshapeManager();
	private bool initialized = false;
	
	private PlayerBlendshapeManager() { }
	/// <summary>
	/// A static constructor runs once before the type is first used, so BSPlugin is initialised
	/// before any call made through Instance.
	/// </summary>
	static		  PlayerBlendshapeManager() {if (!BSPlugin.IsInitialized) { BSPlugin.Init(); } }
	
	public static PlayerBlendshapeManager Instance { get { return instance; } }





	public void Init(	Mesh headBaseMesh,
						Blendshape.DisplacementsContainer playerHeadBlendshapeSet,
						Mesh bodyBaseMesh,
						Blendshape.DisplacementsContainer playerBodyBlendshapeSet
						)
	{
		// Mesh.vertices returns a copy, so these are snapshots taken here; later edits to the base
		// meshes don't reach the generated shapes.
		this.headBaseMeshVertices = headBaseMesh.vertices;
		this.playerHeadBlendshapeSet = playerHeadBlendshapeSet;
		this.bodyBaseMeshVertices = bodyBaseMesh.vertices;
		this.playerBodyBlendshapeSet = playerBodyBlendshapeSet;
		this.instantiatedPlayer.Init ();
		this.initialized = true;
	}
	


	public Blendshape.MeshVerticesData GenerateHeadBsVertices (Dictionary<string,string> selectedBsPerGroup)
	{
		// Groups with a null pick are skipped. For example, only Eye set to "Eye_02" gives a
		// one-element id list, and no picks give an empty list and zero displacement sets.
		return GenerateHeadBsVertices ( GetValuesHashCode(selectedBsPerGroup) );
	}

	public Blendshape.MeshVerticesData GenerateHeadBsVertices (List<int> displacementsToApplyIds)
	{
		return GenerateBsVertices ( this.headBaseMeshVertices, this.playerHeadBlendshapeSet, displacementsToApplyIds );
	}
	

	public Blendshape.MeshVerticesData GenerateBodyBsVertices (string selectedBs)
	{
		// The id is the string's hash; "Zero_ID" hashes to the value GenerateBsVertices maps to
		// the container's Zero set.
		return GenerateBodyBsVertices ( selectedBs.GetHashCode() );
	}

	public Blendshape.MeshVerticesData GenerateBodyBsVertices (int displacementsToApplyId)
	{
		List<int> displacementsToApplyIds = new List<int> ();
		// 0 stands for no selection and leaves the list empty.
		if ( displacementsToApplyId != 0 )
			displacementsToApplyIds.Add (displacementsToApplyId);
		Blendshape.MeshVerticesData bsVerticesData = GenerateBsVertices ( this.bodyBaseMeshVertices, this.playerBodyBlendshapeSet, displacementsToApplyIds);
		displacementsToApplyIds.Clear(); displacementsToApplyIds = null;
		return (bsVerticesData);
	}
	
	private List<int> GetValuesHashCode (Dictionary<string,string> dict)
	{
		List<int> hashes = new List<int> ();
		foreach (KeyValuePair<string,string> entry in dict )
		{
			if (entry.Value != null)
				hashes.Add ( entry.Value.GetHashCode () );
		}
		return hashes;
	}
	


	private Blendshape.MeshVerticesData GenerateBsVertices (Vector3[] baseMeshVertices, Blendshape.DisplacementsContainer displacements, Blendshape.BlendshapesCache bsCache, List<int> displacementsToApplyIds)
	{
		// In this cached variant the id list is folded into one key. A miss builds the vertices
		// and stores them under that key, and a hit returns the stored object.
		int		combinedId = Blendshape.BlendshapesCache.GenerateCombinedId (displacementsToApplyIds);
		
		Blendshape.MeshVerticesData  cachedBsVertices = bsCache[combinedId];

		if (cachedBsVertices == null)
		{
			cachedBsVertices = GenerateBsVertices (baseMeshVertices, displacements, displacementsToApplyIds);
			bsCache.AddOrReplaceDisplacement (combinedId, cachedBsVertices);
		}

		return cachedBsVertices;
	}
	
	private Blendshape.MeshVerticesData GenerateBsVertices (Vector3[] baseMeshVertices, Blendshape.DisplacementsContainer displacements, List<int> displacementsToApplyIds)
	{
		List<Vector3> displacementsToApply = new List<Vector3> ();
		
		for (int i = 0; i < displacementsToApplyIds.Count; i++)
		{
			int displacementId = displacementsToApplyIds[i];
			
			// The zero set comes from the container's Zero entry instead of the id lookup.
			if (displacementId == "Zero_ID".GetHashCode())
			{
				displacementsToApply.AddRange (displacements.Zero.vertices);
			}
			else
			{
				Blendshape.DisplacementData displacementData = displacements[displacementId];
				displacementsToApply.AddRange (displacementData.vertices);
			}
		}
		
		// The sets sit back to back in id order, and the count tells DisplaceMesh how many are
		// packed: two ids of N vertices each give 2N entries and a count of 2.
		Vector3[] displacementsToApplyArray = displacementsToApply.ToArray ();
		// The output buffer is sized to the base mesh and handed to DisplaceMesh, then wrapped as
		// the result.
		Vector3[] combinedVertives = new Vector3[baseMeshVertices.Length];

		BSPlugin.DisplaceMesh (combinedVertives, baseMeshVertices, displacementsToApplyArray, displacementsToApplyIds.Count);
		return (new Blendshape.MeshVerticesData (combinedVertives));
	}
	


	public void UpdateHeadBlendshape (Blendshape.Blendshaper headBlendshaper, Dictionary<string,string> selectedBsPerGroup)
	{
		Blendshape.MeshVerticesData verticesData = GenerateHeadBsVertices (selectedBsPerGroup);
		// Each call rebuilds the whole shape from the base vertices and all current picks, rather
		// than adding to the shape already shown.
		headBlendshaper.SetImmediateShape (verticesData.vertices.ToArray());
	}


	public void UpdateBodyBlendshape (Blendshape.Blendshaper bodyBlendshaper, string selectedBs)
	{
		Blendshape.MeshVerticesData verticesData = GenerateBodyBsVertices (selectedBs);
		bodyBlendshaper.SetImmediateShape (verticesData.vertices.ToArray());
	}

	
	
	public PlayerBlendshape.PlayerCustomizedWithMeshes SetPlayerBodyMesh (GameObject playerGameObject, PlayerBlendshape.PlayerMeshesCustomizationData instantiationData, SkinnedMeshRenderer bodyMeshRenderer)
	{
		int partIdx = (int)Blendshape.MeshId.Body;
		return ( SetPlayerMesh(playerGameObject, instantiationData, bodyMeshRenderer, partIdx) );
	}


	public PlayerBlendshape.PlayerCustomizedWithMeshes SetPlayerHeadMesh (GameObject playerGameObject, PlayerBlendshape.PlayerMeshesCustomizationData instantiationData, SkinnedMeshRenderer headMeshRenderer)
	{
		int partIdx = (int)Blendshape.MeshId.Head;
		return ( SetPlayerMesh(playerGameObject, instantiationData, headMeshRenderer, partIdx) );
	}


	private PlayerBlendshape.PlayerCustomizedWithMeshes	SetPlayerMesh (GameObject playerGameObject, PlayerBlendshape.PlayerMeshesCustomizationData instantiationData, SkinnedMeshRenderer partMeshRenderer, int partIdx)
	{
		Blendshape.MeshCustomizationMode mode = instantiationData.meshMode[partIdx];
		this.instantiatedPlayer.player = playerGameObject;
		Mesh partMesh = this.instantiatedPlayer.mesh[partIdx];
		
		// Create clones the renderer's current mesh, so later vertex changes touch only this
		// player's copy, and names the clone from the customization data.
		if ( mode == Blendshape.MeshCustomizationMode.Create )
		{
			partMesh = (Mesh) Object.Instantiate (partMeshRenderer.sharedMesh);
			partMesh.name = instantiationData.meshName[partIdx];
			partMeshRenderer.sharedMesh = partMesh;
		}
		else if ( mode == Blendshape.MeshCustomizationMode.UseExiting )
		{
			Mesh customMesh = instantiationData.mesh[partIdx];
			partMesh = customMesh;
			partMeshRenderer.sharedMesh = partMesh;
		}
		else
		{
			// In any other mode the renderer keeps its current shared mesh, and that mesh is
			// recorded for the player.
			partMesh = partMeshRenderer.sharedMesh;
		}
		
		this.instantiatedPlayer.mesh[partIdx] = partMesh;
		return (this.instantiatedPlayer);
	}



	public List<string> GetBodyBlendshapes ()
	{
		// These are fixed lists, built new on each call; each name is later looked up by its hash
		// in the displacement containers.
		List<string> l = new List<string> ();
		l.Add ("Body_Skinny");
		l.Add ("Body_Fit");

		return (l);
	}
	
	public Dictionary<string, List<string>> GetHeadBlendshapesGroups ()
	{
		Dictionary<string, List<string>> dict = new Dictionary<string, List<string>> ();
		
		List<string> l_eyes = new List<string> ();
			l_eyes.Add ("Eye_01");
			l_eyes.Add ("Eye_02");
			l_eyes.Add ("Eye_03");
			l_eyes.Add ("Eye_04");
			l_eyes.Add ("Eye_05");
			l_eyes.Add ("Eye_06");
		List<string> l_jaws = new List<string> ();
			l_jaws.Add ("Jaw_01");
			l_jaws.Add ("Jaw_02");
			l_jaws.Add ("Jaw_03");
			l_jaws.Add ("Jaw_04");
			l_jaws.Add ("Jaw_05");
			l_jaws.Add ("Jaw_06");
		List<string> l_noses = new List<string> ();
			l_noses.Add ("Nose_01");
			l_noses.Add ("Nose_02");
			l_noses.Add ("Nose_03");
			l_noses.Add ("Nose_04");
			l_noses.Add ("Nose_05");
			l_noses.Add ("Nose_06");

		// Group keys come from StaticConf; Dictionary.Add throws if two of them are equal.
		dict.Add (StaticConf.Player.Blendshapes.Head.GroupIds.Eye, l_eyes);
		dict.Add (StaticConf.Player.Blendshapes.Head.GroupIds.Jaw, l_jaws);
		dict.Add (StaticConf.Player.Blendshapes.Head.GroupIds.Nose, l_noses);

		return (dict);
	}
}




namespace PlayerBlendshape
{
	
	/// <summary>
	/// Holds the player object and its per-part meshes, indexed by the same MeshId casts the
	/// manager uses.
	/// </summary>
	public class PlayerCustomizedWithMeshes
	{
		public GameObject player;
		public Mesh[] mesh;
		private bool initialized = false;

		public void Init ()
		{
			// The guard makes Init idempotent, so repeated calls keep the existing meshes.
			if (!this.initialized)
			{
				this.mesh = new Mesh[ 2 ];
				for (int i = 0; i < this.mesh.Length; i++)
				{
					this.mesh[i] = new Mesh();
				}
				this.initialized = true;
			}
			
		}
	}

	/// <summary>
	/// Per-part instructions for SetPlayerMesh: the mode, the mesh for UseExiting and the clone
	/// name for Create, each indexed like PlayerCustomizedWithMeshes.mesh.
	/// </summary>
	public class PlayerMeshesCustomizationData
	{
		public Blendshape.MeshCustomizationMode[]	meshMode;
		public Mesh[]								mesh;
		public string[]								meshName;
		private bool initialized = false;
		
		public void Init ()
		{
			if (!this.initialized)
			{
				int countMesh = 2;
				this.meshMode = new Blendshape.MeshCustomizationMode[ countMesh ];
				this.mesh = new Mesh[ countMesh ];
				this.meshName = new string[ countMesh ];
				this.initialized = true;
			}
		}
	}

}

/*
 * Drives the head and body blendshape morphs of the main player. The constructor keeps the
 * player's first configuration and creates one entry per head blendshape group, each starting
 * unselected. Init gives the head and body renderers their own mesh instances, initialises both
 * Blendshaper components and points LOD level 0 at the new meshes; every other public method does
 * nothing until Init has run. A head change records a mesh id for one group and rebuilds the
 * vertices from all group selections, while the body keeps one selection. Both either snap or
 * blend over a time, and times under BLEND_THRESHOLD snap.
 */
using UnityEngine;
using System.Collections.Generic;

public class LookController
{
	/// <summary>
	/// Blend times below 0.01 are applied at once instead of blended, so a time of 0 snaps.
	/// </summary>
	private const float BLEND_THRESHOLD = 0.01f;
	/// <summary>
	/// Mesh id the reset methods select to return a group or the body to its neutral shape.
	/// </summary>
	private const string NEUTRAL_BLENDSHAPE_ID = "Zero_ID";

	public LookController( PlayerManager.PlayerCachedData player, 
						   PlayerManager.PlayerCachedData teammates, 
						   PlayerManager.PlayerCachedData opponents,
						   PlayerManager.PlayerCachedData teamGoalkeeper,
						   PlayerManager.PlayerCachedData opponentGoalkeeper )
	{
		// Only the first configuration is used, and it is kept only until Init has wired its
		// meshes.
		this.playerConf = player.configs[0];

		// CREATE SELECTION LIST FOR HEAD BLENDSHAPE GROUPS
		Dictionary<string, List<string>> headBlendshapeGroups = PlayerBlendshapeManager.Instance.GetHeadBlendshapesGroups();
		this.selectedHeadBsPerGroup = new Dictionary<string, string>();
		foreach (KeyValuePair<string, List<string>> kvp in headBlendshapeGroups)
		{
			// Every group key exists from the start with a null selection, so later selections
			// just overwrite the value.
			this.selectedHeadBsPerGroup.Add(kvp.Key, null);
		}
		headBlendshapeGroups.Clear();
		headBlendshapeGroups = null;
	}

	#region PUBLIC_INTERFACE
	public bool Initialized
	{
		get
		{
			return this.initialized;
		}
	}

	public void Init()
	{
		// Runs once; afterwards initialized is true and playerConf is null, so a second call does
		// nothing.
		if( false == this.initialized )
		{
			// CREATE EXCLUSIVE MESH INSTANCE FOR HEAD AND BODY BLENDER
			string headSrc = "MainPlayerHead";
			string bodySrc = "MainPlayerBody";

			this.headBlendshaper = playerConf.headRenderer.GetComponent<Blendshape.Blendshaper>();
			this.bodyBlendshaper = playerConf.bodyRenderer.GetComponent<Blendshape.Blendshaper>();
			
			// In the customization data, slot 0 is the body and slot 1 is the head.
			int bodyIndex = 0;
			int headIndex = 1;
			PlayerBlendshape.PlayerMeshesCustomizationData meshesData = new PlayerBlendshape.PlayerMeshesCustomizationData();
			meshesData.Init();
			meshesData.meshMode[bodyIndex] = Blendshape.MeshCustomizationMode.Create;
			meshesData.meshMode[headIndex] = Blendshape.MeshCustomizationMode.Create;
			meshesData.meshName[bodyIndex] = headSrc;
			meshesData.meshName[headIndex] = bodySrc;

			PlayerBlendshapeManager.Instance.SetPlayerHeadMesh(playerConf.gameObject, meshesData, playerConf.headRenderer);
			PlayerBlendshapeManager.Instance.SetPlayerBodyMesh(playerConf.gameObject, meshesData, playerConf.bodyRenderer);
			
			// The blendshapers are initialised only after SetPlayerHeadMesh and SetPlayerBodyMesh
			// have installed the meshes.
			this.headBlendshaper.Init();
			this.bodyBlendshaper.Init();
			
			// HOOK NEW INSTANCE MESHES
			LodSkinnedMesh lod = this.playerConf.bodyRenderer.GetComponent<LodSkinnedMesh>();
			// LOD level 0 now points to the renderer's current shared mesh, and that mesh is
			// renamed with the source name.
			lod.lodMeshes[0] = this.playerConf.bodyRenderer.sharedMesh;
			lod.lodMeshes[0].name = bodySrc;
			
			lod = this.playerConf.headRenderer.GetComponent<LodSkinnedMesh>();
			lod.lodMeshes[0] = this.playerConf.headRenderer.sharedMesh;
			lod.lodMeshes[0].name = headSrc;

			// The configuration reference is dropped here; later calls go through the two
			// blendshapers only.
			this.playerConf = null;

			this.initialized = true;
		}
	}

	// EYES PIECE
	public void SetImmediateEyes(string meshId)
	{
		if(this.initialized)
		{
			this.SetImmediateHeadPiece(StaticConf.Player.Blendshapes.Head.GroupIds.Eye, meshId);
		}
	}
	
	public void SetImmediateNose(string meshId)
	{
		if(this.initialized)
		{
			this.SetImmediateHeadPiece(StaticConf.Player.Blendshapes.Head.GroupIds.Nose, meshId);
		}
	}

	public void SetImmediateJaw(string meshId)
	{
		if(this.initialized)
		{
			this.SetImmediateHeadPiece(StaticConf.Player.Blendshapes.Head.GroupIds.Jaw, meshId);
		}
	}
	
	public void SetImmediateHeadPiece(string groupId, string meshId)
	{
		if(this.initialized)
		{
			// Indexer assignment also accepts a group id that the constructor did not create, and
			// adds it to the map.
			this.selectedHeadBsPerGroup[groupId] = meshId;
			// Vertices are built from every group's selection, so changing one feature keeps the
			// others. Example: after SetImmediateNose(a) and then SetImmediateJaw(b), the jaw
			// morph is built with the nose still at a.
			Blendshape.MeshVerticesData morph = PlayerBlendshapeManager.Instance.GenerateHeadBsVertices(this.selectedHeadBsPerGroup);
			this.headBlendshaper.SetImmediateShape(morph.vertices.ToArray());
		}
	}
	
	public void SetImmediateBody(string meshId)
	{
		if(this.initialized)
		{
			// The body keeps a single selection, so a new id replaces the previous one.
			this.selectedBodyBs = meshId;
			Blendshape.MeshVerticesData morph = PlayerBlendshapeManager.Instance.GenerateBodyBsVertices(this.selectedBodyBs);
			this.bodyBlendshaper.SetImmediateShape(morph.vertices.ToArray());
		}
	}

	// EYES PIECE
	public void BlendToShapeEyes(string meshId, float time = 1f)
	{
		if(this.initialized)
		{
			this.BlendToShapeHeadPiece(StaticConf.Player.Blendshapes.Head.GroupIds.Eye, meshId, time);
		}
	}
	
	public void BlendToShapeNose(string meshId, float time = 1f)
	{
		if(this.initialized)
		{
			this.BlendToShapeHeadPiece(StaticConf.Player.Blendshapes.Head.GroupIds.Nose, meshId, time);
		}
	}

	public void BlendToShapeJaw(string meshId, float time = 1f)
	{
		if(this.initialized)
		{
			this.BlendToShapeHeadPiece(StaticConf.Player.Blendshapes.Head.GroupIds.Jaw, meshId, time);
		}
	}
	
	public void BlendToShapeHeadPiece(string groupId, string meshId, float time = 1f)
	{
		if(this.initialized)
		{
			// Example: a time of 0.005 goes straight to SetImmediateHeadPiece, while 0.5 blends
			// over 0.5.
			if(time < BLEND_THRESHOLD)
			{
				this.SetImmediateHeadPiece(groupId, meshId);
			}
			else
			{
				// The selection is recorded before blending starts, so a later change to another
				// group builds on this target.
				this.selectedHeadBsPerGroup[groupId] = meshId;
				Blendshape.MeshVerticesData morph = PlayerBlendshapeManager.Instance.GenerateHeadBsVertices(this.selectedHeadBsPerGroup);
				this.headBlendshaper.BlendToShape(morph.vertices.ToArray(), time);
			}
		}
	}

	public void BlendToShapeBody(string meshId, float time = 1f)
	{
		if(this.initialized)
		{
			if(time < BLEND_THRESHOLD)
			{
				this.SetImmediateBody(meshId);
			}
			else
			{
				this.selectedBodyBs = meshId;
				Blendshape.MeshVerticesData morph = PlayerBlendshapeManager.Instance.GenerateBodyBsVertices(this.selectedBodyBs);
				this.bodyBlendshaper.BlendToShape(morph.vertices.ToArray(), time);
			}
		}
	}

	// RESETS

	public void ResetEyes(float time = 1f)
	{
		if(this.initialized)
		{
			this.ResetHeadPiece(StaticConf.Player.Blendshapes.Head.GroupIds.Eye, time);
		}
	}

	public void ResetNose(float time = 1f)
	{
		if(this.initialized)
		{
			this.ResetHeadPiece(StaticConf.Player.Blendshapes.Head.GroupIds.Nose, time);
		}
	}

	public void ResetJaw(float time = 1f)
	{
		if(this.initialized)
		{
			this.ResetHeadPiece(StaticConf.Player.Blendshapes.Head.GroupIds.Jaw, time);
		}
	}

	public void ResetHeadPiece(string groupId, float time = 1f)
	{
		if(this.initialized)
		{
			if(time < BLEND_THRESHOLD)
			{
				// A reset selects the neutral id for this group only; the other groups keep their
				// selections.
				this.SetImmediateHeadPiece(groupId, NEUTRAL_BLENDSHAPE_ID);
			}
			else
			{
				this.BlendToShapeHeadPiece(groupId, NEUTRAL_BLENDSHAPE_ID, time);
			}
		}
	}
	
	public void ResetBody(float time = 1f)
	{
		if(initialized)
		{
			if(time < BLEND_THRESHOLD)
			{
				// Same threshold rule as the head: short times snap to the neutral body, longer
				// ones blend to it.
				this.SetImmediateBody(NEUTRAL_BLENDSHAPE_ID);
			}
			else
			{
				this.BlendToShapeBody(NEUTRAL_BLENDSHAPE_ID, time);
			}
		}
	}
	#endregion PUBLIC_INTERFACE

	// HEAD BLENDSHAPE GROUPS COLLECTION
	Dictionary<string, string> selectedHeadBsPerGroup;
	// BODY BLENDSHAPE SELECTION
	string selectedBodyBs;

	// BLENDER REFS
	Blendshape.Blendshaper bodyBlendshaper;
	Blendshape.Blendshaper headBlendshaper;

	// PLAYER REFS
	PlayerConfiguration playerConf;

	/// <summary>
	/// Set once by Init and never cleared; every public method checks it first.
	/// </summary>
	bool initialized;
}

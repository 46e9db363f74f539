/*
 * Drives a test scene for picking blendshapes. Awake hands the base meshes and displacement sets
 * to the PlayerBlendshapeManager singleton, which needs them before any update. Start then creates
 * one player whose head and body renderers get their own mesh copies, and reads the selectable
 * names from the manager. OnGUI draws one button row per head group plus a body row, and each
 * click stores the choice and asks the manager to rebuild and apply the vertices through the
 * matching Blendshaper.
 */
using System.Collections.Generic;
using UnityEngine;
using Blendshape;
using PlayerBlendshape;




public class BSTest : MonoBehaviour
{

	public DisplacementsContainer		playerHeadBlendshapeSet;
	public DisplacementsContainer		playerBodyBlendshapeSet;

	Dictionary<string, List<string>> 	headBsGroups;
	/// <summary>
	/// Current pick per head group; null means no pick, and the manager leaves that group out.
	/// </summary>
	Dictionary<string, string>			selectedHeadBsPerGroup;
	List<string> 						bodyBs;
	string 								selectedBodyBs;

	PlayerCustomizedWithMeshes			playerInstance1;
	Blendshaper							player1HeadBlendshaper;
#pragma warning disable
	SkinnedMeshRenderer					player1HeadRenderer;
	Blendshaper							player1BodyBlendshaper;
	SkinnedMeshRenderer					player1BodyRenderer;
#pragma warning restore


	[SerializeField]
	private Mesh						playerHeadBaseMesh;
	[SerializeField]
	private Mesh						playerBodyBaseMesh;
	[SerializeField]
	private GameObject					playerModelPrefab;




	void Awake ()
	{
		PlayerBlendshapeManager.Instance.Init(	this.playerHeadBaseMesh,	this.playerHeadBlendshapeSet,
												this.playerBodyBaseMesh,	this.playerBodyBlendshapeSet);
	}


	// Use this for initialization
	void Start ()
	{

		// Players come first so the Blendshapers exist before any button can trigger an update.
		this.CreatePlayers ();
		this.InitializeHeadBlendShapeGroups ();
		this.InitializeBodyBlendShapeGroups ();
	}


	void OnGUI ()
	{
		int yCount = 0;
		int xCount = 0;
		
		foreach (KeyValuePair<string,List<string>> entry in this.headBsGroups )
		{
			xCount = 0;

			// One extra column holds the "Base" button at i == 0, so list indices are shifted by
			// one; with the manager's three groups of six names this gives three rows of seven
			// buttons.
			for (int i = 0; i < entry.Value.Count+1; i++)
			{
				string bs, bsValue;
				
				if ( i == 0 )
				{
					bs = "Base";
					bsValue = "Zero_ID";
				}
				else
				{
					bs = entry.Value[i-1];
					bsValue = entry.Value[i-1];
				}
				
				if (GUI.Button (new Rect(20+xCount*120, 20+yCount*60, 100, 40), bs))
				{
					SelectedHeadBlendshape (entry.Key, bsValue);
				}
				
				xCount++;
			}
			
			yCount++;
		}
		
		
		// The body row reuses yCount after the head loop, so it sits under the last head row: with
		// three head rows it lands at y = 20 + 3 * 60 = 200.
		xCount = 0;
		for (int i = 0; i < this.bodyBs.Count+1; i++)
		{
			string bs, bsValue;
			
			if ( i == 0 )
			{
				bs = "Base";
				bsValue = "Zero_ID";
			}
			else
			{
				bs = this.bodyBs[i-1];
				bsValue = this.bodyBs[i-1];
			}
			
			if (GUI.Button (new Rect(20+xCount*120, 20+yCount*60, 100, 40), bs))
			{
				SelectedBodyBlendshape (bsValue);
			}
			
			xCount++;
		}
	}
	
	
	
	private void SelectedHeadBlendshape (string groupId, string bsValue)
	{
		// Only this group's entry changes, but the whole map is sent so the picks of the other
		// groups are applied again too.
		this.selectedHeadBsPerGroup[groupId] = bsValue;
		
		PlayerBlendshapeManager.Instance.UpdateHeadBlendshape (this.player1HeadBlendshaper, this.selectedHeadBsPerGroup);
	}
	
	private void SelectedBodyBlendshape (string bsValue)
	{
		this.selectedBodyBs = null;
		this.selectedBodyBs = bsValue;
		
		PlayerBlendshapeManager.Instance.UpdateBodyBlendshape (this.player1BodyBlendshaper, this.selectedBodyBs);
		Debug.Log ("body blendshape required \"" + bsValue + "\"");
	}
	
	
	
	private void CreatePlayers ()
	{
		PlayerMeshesCustomizationData playerInstantiationData = new PlayerMeshesCustomizationData();
		playerInstantiationData.Init ();
		playerInstantiationData.meshMode[ (int)Blendshape.MeshId.Head ] = Blendshape.MeshCustomizationMode.Create;
		playerInstantiationData.meshName[ (int)Blendshape.MeshId.Head ] = "CustomHead1";
		playerInstantiationData.meshMode[ (int)Blendshape.MeshId.Body ] = Blendshape.MeshCustomizationMode.Create;
		playerInstantiationData.meshName[ (int)Blendshape.MeshId.Body ] = "CustomBody1";

		GameObject player1 = (GameObject) GameObject.Instantiate (this.playerModelPrefab);
		PlayerConfiguration playerConfig1 = player1.GetComponent<PlayerConfiguration> ();
		player1HeadRenderer = playerConfig1.headRenderer;
		player1BodyRenderer = playerConfig1.bodyRenderer;
		
		this.playerInstance1 = PlayerBlendshapeManager.Instance.SetPlayerHeadMesh (player1, playerInstantiationData, player1HeadRenderer);
		// Both calls return the manager's one shared record, so this yields the same object, now
		// holding both meshes.
		this.playerInstance1 = PlayerBlendshapeManager.Instance.SetPlayerBodyMesh (player1, playerInstantiationData, player1BodyRenderer);
		this.playerInstance1.player.transform.position = Vector3.zero;
		
		player1HeadBlendshaper = player1HeadRenderer.GetComponent<Blendshaper>();
		player1BodyBlendshaper = player1BodyRenderer.GetComponent<Blendshaper>();

		player1HeadBlendshaper.Init ();
		player1BodyBlendshaper.Init ();
	}

	void InitializeHeadBlendShapeGroups ()
	{
		this.headBsGroups = PlayerBlendshapeManager.Instance.GetHeadBlendshapesGroups ();
		this.selectedHeadBsPerGroup = new Dictionary<string, string> ();
		
		foreach (KeyValuePair<string,List<string>> entry in this.headBsGroups)
		{
			// Every group starts with a null pick, so the indexer in SelectedHeadBlendshape finds
			// the key for any button drawn.
			this.selectedHeadBsPerGroup.Add (entry.Key, null);
		}
	}

	void InitializeBodyBlendShapeGroups ()
	{
		this.bodyBs = PlayerBlendshapeManager.Instance.GetBodyBlendshapes ();
	}
}

/*
 * Switches a player's renderers, LodComponents and BaseMeshShadings on and off by group. Each
 * inspector-filled PlayerRenderers entry belongs to one PlayerRenderersGroup. The skinned and
 * combined flags pick which two groups are shown. The last visibility flags are remembered, so
 * changing either mode reapplies them at once. Add and Remove calls reach every entry tagged with
 * the given group.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerRenderersCtrl
: MonoBehaviour
{
	/// <summary>
	/// These form two independent pairs, Combined or NotCombined and Skinned or NotSkinned, and one
	/// group from each pair is shown.
	/// </summary>
	public enum PlayerRenderersGroup
	{
		Combined,
		Skinned,
		NotCombined,
		NotSkinned,
	}

	
	
	
	#region fields
	
#pragma warning disable
	[SerializeField]
	private bool skinned;
	[SerializeField]
	private bool combined;
	[SerializeField]
	private PlayerRenderers[] renderersGroups;
#pragma warning restore

	/// <summary>
	/// Last flags passed to SetVisible, reused by SetSkinned and SetCombined; all of them start on.
	/// </summary>
	private bool renderersActive = true;
	private bool lodsActive = true;
	private bool shadingsActive = true;
	
	#endregion fields
	
	
	
	
	#region instance_methods
	void Awake()
	{ // necessario disattivare lo script alla nascita per evitare
		// di aver problemi con la chiamata ai metodi nel setup
		this.enabled = false;
	}


	public void SetSkinned(bool iOnOff)
	{
		this.skinned = iOnOff;
		this.SetVisible(this.renderersActive, this.lodsActive, this.shadingsActive);
	}


	public void SetCombined(bool iOnOff)
	{
		this.combined = iOnOff;
		this.SetVisible(this.renderersActive, this.lodsActive, this.shadingsActive);
	}


	public void SetVisible(bool iOnOff)
	{
		this.SetVisible(iOnOff, iOnOff, iOnOff);
	}


	public void SetVisible(bool iRenderersOnOff, bool iLodsOnOff, bool iShadingsOnOff)
	{
		this.renderersActive = iRenderersOnOff;
		this.lodsActive = iLodsOnOff;
		this.shadingsActive = iShadingsOnOff;

		// Everything is switched off first, so groups not chosen end up hidden. For example,
		// combined true, skinned false and SetVisible(true) leave the Combined and NotSkinned
		// entries on. An object listed in both a shown and a hidden group ends up on, because
		// hidden groups are touched only by this first pass.
		this.SetAllVisible(false);
		if (this.combined)
		{
			this.SetVisible(PlayerRenderersGroup.Combined, iRenderersOnOff, iLodsOnOff, iShadingsOnOff);
		}
		else
		{
			this.SetVisible(PlayerRenderersGroup.NotCombined, iRenderersOnOff, iLodsOnOff, iShadingsOnOff);
		}

		if (this.skinned)
		{
			this.SetVisible(PlayerRenderersGroup.Skinned, iRenderersOnOff, iLodsOnOff, iShadingsOnOff);
		}
		else
		{
			this.SetVisible(PlayerRenderersGroup.NotSkinned, iRenderersOnOff, iLodsOnOff, iShadingsOnOff);
		}
	}
	
	
	public void AddRenderer(PlayerRenderersGroup iGroup, Renderer iRenderer)
	{
		// Every entry with a matching group gets the renderer, so duplicate group entries each
		// receive it; with no match nothing is added.
		for (int i = 0;  i < this.renderersGroups.Length;  ++i)
		{
			if (this.renderersGroups[i].Group == iGroup)
			{
				this.renderersGroups[i].AddRenderer(iRenderer);
			}
		}
	}
	
	
	public void AddLod(PlayerRenderersGroup iGroup, LodComponent iLod)
	{
		for (int i = 0;  i < this.renderersGroups.Length;  ++i)
		{
			if (this.renderersGroups[i].Group == iGroup)
			{
				this.renderersGroups[i].AddLod(iLod);
			}
		}
	}
	
	
	public void AddShading(PlayerRenderersGroup iGroup, BaseMeshShading iShading)
	{
		for (int i = 0;  i < this.renderersGroups.Length;  ++i)
		{
			if (this.renderersGroups[i].Group == iGroup)
			{
				this.renderersGroups[i].AddShading(iShading);
			}
		}
	}


	public void RemoveRenderer(PlayerRenderersGroup iGroup, Renderer iRenderer)
	{
		for (int i = 0;  i < this.renderersGroups.Length;  ++i)
		{
			if (this.renderersGroups[i].Group == iGroup)
			{
				// List.Remove drops only the first occurrence in each matching entry and does
				// nothing if the item is absent.
				this.renderersGroups[i].RemoveRenderer(iRenderer);
			}
		}
	}
	
	
	public void RemoveLod(PlayerRenderersGroup iGroup, LodComponent iLod)
	{
		for (int i = 0;  i < this.renderersGroups.Length;  ++i)
		{
			if (this.renderersGroups[i].Group == iGroup)
			{
				this.renderersGroups[i].RemoveLod(iLod);
			}
		}
	}
	
	
	public void RemoveShading(PlayerRenderersGroup iGroup, BaseMeshShading iShading)
	{
		for (int i = 0;  i < this.renderersGroups.Length;  ++i)
		{
			if (this.renderersGroups[i].Group == iGroup)
			{
				this.renderersGroups[i].RemoveShading(iShading);
			}
		}
	}
	
	#endregion instance_methods
	
	
	
	
	#region getters_setters
	/// <summary>
	/// Reflects only the renderer flag; the LOD and shading flags can differ after the
	/// three-argument SetVisible.
	/// </summary>
	public bool IsVisible
	{ // visibility
		get { return this.renderersActive; }
	}


	public bool IsSkinned
	{
		get { return this.skinned; }
	}


	public bool IsCombined
	{
		get { return this.combined; }
	}
	#endregion getters_setters
	
	
	
	
	#region private_methods
	private void SetVisible(PlayerRenderersGroup iGroup, bool iRenderersOnOff, bool iLodsOnOff, bool iShadingsOnOff)
	{
		for (int i = 0;  i < this.renderersGroups.Length;  ++i)
		{
			if (this.renderersGroups[i].Group == iGroup)
			{
				this.renderersGroups[i].SetVisible(iRenderersOnOff, iLodsOnOff, iShadingsOnOff);
			}
		}
	}
	
	
	private void SetAllVisible(bool iOnOff)
	{
		for (int i = 0;  i < this.renderersGroups.Length;  ++i)
		{
			// Clears every entry regardless of group before the chosen groups are turned back on.
			this.renderersGroups[i].SetVisible(iOnOff);
		}
	}
	#endregion private_methods



	#region nested_classes
	/// <summary>
	/// Serializable so the entries and their lists can be filled in the inspector; this class never
	/// creates the lists itself.
	/// </summary>
	[System.Serializable]
	public class PlayerRenderers
	{
		#region fields
#pragma warning disable
		[SerializeField]
		private PlayerRenderersGroup group;
		[SerializeField]
		private List<Renderer> renderers;
		[SerializeField]
		private List<LodComponent> lods;
		[SerializeField]
		private List<BaseMeshShading> shadings;
#pragma warning restore
		
		#endregion fields
		
		
		
		
		#region getters_setters
		public PlayerRenderersGroup Group
		{
			get { return this.group; }
		}
		#endregion getters_setters
		
		
		
		
		#region instance_methods
		public void AddRenderer(Renderer iRenderer)
		{
			this.renderers.Add(iRenderer);
		}


		public void AddLod(LodComponent iLod)
		{
			this.lods.Add(iLod);
		}


		public void AddShading(BaseMeshShading iShading)
		{
			this.shadings.Add(iShading);
		}
		
		
		public void RemoveRenderer(Renderer iRenderer)
		{
			this.renderers.Remove(iRenderer);
		}
		
		
		public void RemoveLod(LodComponent iLod)
		{
			this.lods.Remove(iLod);
		}


		public void RemoveShading(BaseMeshShading iShading)
		{
			this.shadings.Remove(iShading);
		}

		
		public void SetActiveRenderers(bool iOnOff)
		{
			for (int i = 0;  i < this.renderers.Count;  ++i)
			{
				this.renderers[i].enabled = iOnOff;
			}
		}


		public void SetActiveLods(bool iOnOff)
		{
			for (int i = 0;  i < this.lods.Count;  ++i)
			{
				this.lods[i].enabled = iOnOff;
			}
		}


		public void SetActiveShadings(bool iOnOff)
		{
			for (int i = 0;  i < this.shadings.Count;  ++i)
			{
				this.shadings[i].enabled = iOnOff;
			}
		}


		public void SetVisible(bool iOnOff)
		{
			this.SetVisible(iOnOff, iOnOff, iOnOff);
		}


		public void SetVisible(bool iRenderersOnOff, bool iLodsOnOff, bool iShadingsOnOff)
		{
			// Renderers, LODs and shadings are set separately, so each can be given its own state.
			this.SetActiveRenderers(iRenderersOnOff);
			this.SetActiveLods(iLodsOnOff);
			this.SetActiveShadings(iShadingsOnOff);
		}
		#endregion instance_methods
	}
	#endregion nested_classes
}

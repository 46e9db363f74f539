/*
 * Joins configured consumable entries (ID and sprite) with live player data, and drives the grid
 * cells that show them. UIConsumables matches each entry's ID against the data manager's
 * templates, writes the name and owned count as text onto the entry, and returns the matches
 * sorted by ID. UIConsumable compares by ID for that sort. UIConsumableElem is a single cell:
 * SetInfo stores the ID and press callback, and a press passes the ID back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FootballManagement;

[Serializable]
public class UIConsumable : IComparable< UIConsumable >
{
	[SerializeField]
	private string iD;
	[SerializeField]
	private string spriteName;

	/// <summary>
	/// Not serialized; they stay null until GetConsumableTypeUI or UpdateConsumable writes them.
	/// </summary>
	private string name;
	private string count;

	public string ID
	{ get { return iD; } }

	public string SpriteName
	{ get { return spriteName; } }

	public string Count
	{ get { return count; } set { count = value; } }

	public string Name
	{ get { return name; } set { name = value; } }

	public int CompareTo( UIConsumable other )
	{
		// Culture-sensitive string comparison of the IDs.
		return iD.CompareTo( other.iD );
	}

}

namespace UIMenu
{
	public class UIConsumableElem : MonoBehaviour
	{
		[SerializeField]
		protected UILabel title;
		
		[SerializeField]
		protected UISprite icon;
		
		private string id;
		
		private Action< string > onButtonPressed;
		
		private void Awake()
		{
			enabled = false;
		}
		public void SetInfo( string iID, Action< string > iOnButtonPressed, string iTitle, string iSpriteName )
		{
			this.id = iID;
			this.title.text = iTitle;
			this.icon.spriteName = iSpriteName;
			
			this.onButtonPressed = iOnButtonPressed;
		}
		
		/// <summary>
		/// Leaves the title label unchanged, for cells that show no name.
		/// </summary>
		public void SetInfo( string iID, Action< string > iOnButtonPressed, string iSpriteName )
		{
			this.id = iID;
			this.icon.spriteName = iSpriteName;
			
			this.onButtonPressed = iOnButtonPressed;
		}
		
		private void OnPressed()
		{
			// No null check: SetInfo must have supplied a callback before the cell is pressed.
			onButtonPressed( id );
		}
		
		public string GetIconSpriteName()
		{
			return this.icon.spriteName;
		}
	}
}
	
[Serializable]
public class UIConsumables
{
	[SerializeField]
	private UIConsumable[] elems;
	public UIConsumable[] GetConsumableTypeUI( ConsumableType type )
	{
		List< UIConsumable > elements = new List< UIConsumable >();
		ManagementDataManager manDataManger = ManagementDataManager.GetInstance();
		List< ConsumableData > templates = manDataManger.GetConsumablesByType( type );
		
		for( int i = 0; i < templates.Count; i++ )
		{
			// Only IDs present both in the serialized array and among the templates are returned;
			// other templates are skipped.
			UIConsumable el = Array.Find( elems, (currElem) => currElem.ID == templates[ i ].ID );
			if( el != null)
			{
				el.Name = templates[ i ].Name;
				// A player without this consumable gets a default PlayerConsumable, so the count
				// reads "0".
				el.Count = ( manDataManger.MainPlayer.Data.GetConsumable( templates[ i ] ) ?? new PlayerConsumable() ).numOwned.ToString();
				elements.Add( el );
			}
		}
		
		// The returned objects are the serialized instances themselves, so the name and count
		// written above stay on them; the order is by ID, not template order.
		elements.Sort();
		
		return elements.ToArray();
	}
	
	public UIConsumable[] GetEquippedConsumableTypeUI( ConsumableType type )
	{
		List< UIConsumable > elements = new List< UIConsumable >();
		ManagementDataManager manDataManger = ManagementDataManager.GetInstance();
		PlayerConsumable? template = manDataManger.MainPlayer.Data.GetEquippedConsumable( type );
		
		if( template.HasValue  )
		{
			// Equipped data holds an int id, so it is matched against the hash of each entry's
			// string ID.
			UIConsumable el = Array.Find( elems, (currElem) => currElem.ID.GetHashCode() == template.Value.id );
			if( el != null)
			{
				elements.Add( el );
			}				
		}
		
		elements.Sort();
		
		return elements.ToArray();
	}
	
	public void UpdateConsumable( UIConsumable uiConsumable )
	{
		ManagementDataManager manDataManger = ManagementDataManager.GetInstance();
		
		// Looked up by the hash of the string ID, the same key used for equipped items.
		ConsumableData template = manDataManger.GetConsumableById( uiConsumable.ID.GetHashCode() );
		
		if( template != null )
		{
			PlayerConsumable? consumable = manDataManger.MainPlayer.Data.GetConsumable( template );
			// A missing consumable shows "0"; with no template the previous count is kept.
			uiConsumable.Count = ( consumable == null ? 0 : consumable.Value.numOwned ).ToString();
		}
	}
}

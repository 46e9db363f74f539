/*
 * Builds a grid of consumable cells for one type. A Create step fetches the sorted entries, either
 * every entry of the type or only the equipped one. A Fill step adds one cell per entry with its
 * ID, callback, sprite and optionally its name, and Reposition lays the cells out. Type, entries
 * and cell list are replaced on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
	public class UIConsumableGrid : UIGridFiller
	{
		[SerializeField]
		protected UIConsumables consumables;
		
		protected ConsumableType type;
		
		protected UIConsumable[] elems;
		
		private List<UIConsumableElem> uiElems;
		public virtual void SetCosumables( ConsumableType iType, Action< string > onConsumablePressed )
		{
			CreateElemes( iType );
			
			FillElems( onConsumablePressed );
			
			Reposition();
		}
		
		public virtual void SetEquippedCosumables( ConsumableType iType, Action< string > onConsumablePressed )
		{
			CreateEquippedElemes( iType );
			
			FillElemsWithoutTitle( onConsumablePressed );
			
			Reposition();
		}

		public virtual void SetCosumablesWithoutTitle( ConsumableType iType, Action< string > onConsumablePressed )
		{
			CreateElemes( iType );
			
			FillElemsWithoutTitle( onConsumablePressed );
			
			Reposition();
		}
		
		private void CreateElemes( ConsumableType iType )
		{
			type = iType;
			uiElems = new List<UIConsumableElem>();
			elems = consumables.GetConsumableTypeUI( type );
		}
		
		private void CreateEquippedElemes( ConsumableType iType )
		{
			type = iType;
			uiElems = new List<UIConsumableElem>();
			elems = consumables.GetEquippedConsumableTypeUI( type );
		}
		
		private void FillElems( Action< string > onConsumablePressed )
		{
			for( int i = 0; i < elems.Length; i++ )
			{
				uiElems.Add ( AddElem().GetComponent<UIConsumableElem>() );
				// Cells stay aligned with elems by index because the list is recreated empty just
				// before filling.
				uiElems[ i ].SetInfo( elems[ i ].ID, onConsumablePressed, elems[ i ].Name, elems[ i ].SpriteName );
			}
		}
		
		private void FillElemsWithoutTitle( Action< string > onConsumablePressed )
		{
			for( int i = 0; i < elems.Length; i++ )
			{
				uiElems.Add ( AddElem().GetComponent<UIConsumableElem>() );
				uiElems[ i ].SetInfo( elems[ i ].ID, onConsumablePressed, elems[ i ].SpriteName );
			}
		}
		
		/// <summary>
		/// Refreshes the counts on the entries only; no cell is redrawn.
		/// </summary>
		public void UpdateAll()
		{
			for( int i = 0; i < elems.Length; i++ )
			{
				consumables.UpdateConsumable( elems[ i ] );
			}
		}
	}
}

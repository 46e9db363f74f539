/*
 * A consumable grid whose cells show owned counts. It hides the base Create and Fill helpers with
 * versions that build count cells kept in their own list, aligned by index with elems; both fill
 * paths leave out the title. Count updates re-read owned numbers through UIConsumables and push
 * the text into the matching cell. Queries return the entry with the highest count, the first
 * entry or a cell's sprite.
 */
using UnityEngine;
using System;
using FootballManagement;

namespace UIMenu
{
	public class UIConsumableWithCountGrid : UIConsumableGrid
	{
		private System.Collections.Generic.List< UIConsumableWithCountElem > uiWithCountElems;
		
		private void Awake()
		{
			enabled = false;
		}

		/// <summary>
		/// Overridden so the calls below bind to this class's private helpers rather than the base
		/// ones.
		/// </summary>
		public override void SetCosumables( ConsumableType iType, Action< string > onDrinkPressed )
		{
			CreateElemes( iType );
			
			FillElems( onDrinkPressed );
			
			Reposition();
		}

		public override void SetCosumablesWithoutTitle( ConsumableType iType, Action< string > onDrinkPressed )
		{
			CreateElemes( iType );
			
			FillElemsWithoutTitle( onDrinkPressed );
			
			Reposition();
		}

		private void CreateElemes( ConsumableType iType )
		{
			type = iType;
			uiWithCountElems = new System.Collections.Generic.List<UIConsumableWithCountElem>();
			elems = consumables.GetConsumableTypeUI( type );
		}
		
		private void FillElems( Action< string > onDrinkPressed )
		{
			for( int i = 0; i < elems.Length; i++ )
			{
				uiWithCountElems.Add ( AddElem().GetComponent<UIConsumableWithCountElem>() );
				uiWithCountElems[ i ].SetInfoWithoutTitle( elems[ i ].ID, onDrinkPressed, elems[ i ].SpriteName, elems[ i ].Count );
			}
		}
		
		private void FillElemsWithoutTitle( Action< string > onDrinkPressed )
		{
			for( int i = 0; i < elems.Length; i++ )
			{
				uiWithCountElems.Add ( AddElem().GetComponent<UIConsumableWithCountElem>() );
				uiWithCountElems[ i ].SetInfoWithoutTitle( elems[ i ].ID, onDrinkPressed, elems[ i ].SpriteName, elems[ i ].Count );
			}
		}
		
		public void UpdateAllCount()
		{
			for( int i = 0; i < elems.Length; i++ )
			{
				consumables.UpdateConsumable( elems[ i ] );
				uiWithCountElems[ i ].UpdateCount( elems[ i ].Count );
			}
		}
		
		public void UpdateCount( string id )
		{
			// An ID not in the grid is ignored.
			int index = Array.FindIndex( elems, ( elem ) => elem.ID == id );
			
			if( index > -1 )
			{
				consumables.UpdateConsumable( elems[ index ] );
				uiWithCountElems[ index ].UpdateCount( elems[ index ].Count );
			}
		}
		
		public UIConsumable GetDrinkWithHigherNum()
		{
			int maxCount = -1;
			int maxIndex = -1;
			for( int i = 0; i < elems.Length; i++ )
			{
				UIConsumable iElem = elems[ i ];
				// Counts are stored as text; a null count parses as 0.
				int currCount = Convert.ToInt32( iElem.Count );
				// Using >= lets a later entry win ties, e.g. counts "2", "5", "5" select the
				// third.
				if( currCount >= maxCount )
				{
					maxCount = currCount;
					maxIndex = i;
				}
			}
			
			// Null when the grid is empty (maxCount stays -1) or the highest count is 0.
			return ( maxCount <= 0 ? null : elems[ maxIndex ] );
		}
		
		public UIConsumable GetConsumable()
		{			
			// Requires at least one entry; an empty grid throws IndexOutOfRangeException.
			return elems[ 0 ];
		}
		
		public string GetSpriteIconName( string id )
		{
			int index = Array.FindIndex( elems, ( elem ) => elem.ID == id );
			// The ID must be in the grid, since FindIndex returns -1 otherwise.
			return uiWithCountElems[ index ].GetIconSpriteName();
		}
		
		public void EnableElems()
		{
			for( int i = 0; i < uiWithCountElems.Count; i ++ )
			{
				uiWithCountElems[ i ].Enable();
			}
		}
		
		public void DisableElems()
		{
			// Null-guarded so it can run before any cells exist; the other loops need the list
			// built.
			if( uiWithCountElems != null )
			{
				for( int i = 0; i < uiWithCountElems.Count; i ++ )
				{
					uiWithCountElems[ i ].Disable();
				}
			}
		}

		public void StartTimedAnimations()
		{
			for( int i = 0; i < uiWithCountElems.Count; i ++ )
			{
				uiWithCountElems[ i ].StartTimedAnimation();
			}
		}

		public void StopTimedAnimations()
		{
			for( int i = 0; i < uiWithCountElems.Count; i ++ )
			{
				uiWithCountElems[ i ].StopTimedAnimation();
			}		
		}
	}
}

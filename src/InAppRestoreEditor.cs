/*
 * Restores in the editor by buying a fixed id through the base purchase path, so a success runs
 * AddProduct and grants the item.
 */
using UnityEngine;
using GameProducts;

public class InAppRestoreEditor : InAppRestoreBase 
{
	private string editorFakeRestoreId       =   "infinitecredits";

	public InAppRestoreEditor(System.Action iOnProductPurchased, System.Action iOnPurchaseFailed) : base(iOnProductPurchased, iOnPurchaseFailed)
	{
	}
	
	protected override void InternalDealloc()
	{
	}
	
	public override void IAPRestoreProduct()
	{            
		IAPBuyProduct(editorFakeRestoreId);
	}
}

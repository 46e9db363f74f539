using UnityEngine;

using GameProducts;

public class InAppRestoreAndroid : InAppRestoreBase 
{	
	public InAppRestoreAndroid(System.Action iOnProductPurchased, System.Action iOnPurchaseFailed) : base(iOnProductPurchased, iOnPurchaseFailed)
	{				
		IAPRegister();
	}
	
	protected override void InternalDealloc()
	{
		IAPUnregister();
	}
	
	#region Restoration IAP android
	
	private void IAPRegister()
	{
	}
	
	private void IAPUnregister()
	{
	}
	
	
	// Override of the base virtual method
	protected override void InternalOnPurchaseFailed(InAppProduct product, string error)
	{
		//	Sometimes purchase/restore is "FAILED" but google returns TRANSACTION_EXISTS, 
		//	so if this happens, we look on the restore list and if the product has been purchased and it is the payer list
		//	orders it to consume (it is not allowed to buy it if the previous purchase has not been consumed)
		if (product.productIdentifier ==  "infinitecredits" && 
			InAppPurchaseObserverAndroid.GetInstance().TransactionExists(product.productIdentifier))
		{
			// The observer only knows transactions it has seen since its Init. When one is found,
			// the credits are granted as if the purchase had succeeded.
			AddProduct(product.productIdentifier);
		}
	}
	
	// Override of the base abstract method
	public override void IAPRestoreProduct()
	{
		// Each restored product comes back through OnPurchaseFinished as SuccessfulPurchase.
		InAppPurchase.Instance.RestoreProductAndroid(OnPurchaseFinished);
	}
	
	#endregion
}

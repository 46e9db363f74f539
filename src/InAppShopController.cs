/*
 * Runs single Google Play purchase, consume and restore requests and turns GoogleIABManager events
 * into PurchaseFeedback or ConsumeFeedback callbacks. Purchase and consume each keep a free flag
 * and one stored callback. A request made while the flag is false is dropped with no callback;
 * otherwise the success or failure event calls the callback, sets the flag back and clears the
 * callback. Restore subscribes to the inventory events for one query and passes the
 * Purchased-state results to its callback. Handlers are subscribed in the constructor, so they
 * also receive events from purchases and consumes started by other classes.
 */
using UnityEngine;

using System.Collections.Generic;

public sealed class InAppShopController 
{
	const string transactionXorToken = "trstoken";
	
	private static readonly InAppShopController instance = new InAppShopController();
	
	public enum ConsumeFeedback
	{
		SuccessfulConsume 	= 0,
		FailedConsume		= 1
	}
	
	public enum PurchaseFeedback
	{
		AwaitingConfirmationPurchase 	= 0,
		SuccessfulPurchase				= 1,
		CancelledPurchase				= 2,
		FailedPurchase					= 3,
		SuccessfulRestore				= 4,
		FailedRestore					= 5
	}
	
	public static InAppShopController Instance
	{
		get { return instance; }
	}
	
	private bool 			isFreeToConsume;
	private bool 			isFreeToPurchase;
	
	private event System.Action<PurchaseFeedback, InAppProduct, string>			 internalPurchaseProductEvent;
	private event System.Action<ConsumeFeedback, InAppProduct, string>     		 internalConsumeProductEvent;
	

	private event System.Action<List<InAppProduct>>						 		 productsToConsumeEventCallback;

	
	private InAppShopController()
	{
		isFreeToPurchase 	= true;
		isFreeToConsume		= true;
		
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent	+= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent						+= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent						+= purchaseFailedEvent;
		
		GoogleIABManager.consumePurchaseSucceededEvent				+= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent 				+= consumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// Reads the int stored under the transactionXorToken key and casts it to a char, which is
	/// passed to InAppTransaction.SaveTransaction.
	/// </summary>
	private char GetCurrentXorTransactionCharacter()
	{
		int xorKey = PlayerPrefs.GetInt(transactionXorToken, 0);
		
		char xorKeyChar = (char)xorKey;
		
		return xorKeyChar;
	}
	
	/*----------------------- COMPRA -------------------------*/
	public void PurchaseProduct(string productIdentifier, System.Action<PurchaseFeedback, InAppProduct, string> purchaseProductEvent)
	{	
		if (isFreeToPurchase)
		{
			isFreeToPurchase					= false;
			this.internalPurchaseProductEvent	= purchaseProductEvent;
			
			GoogleIAB.purchaseProduct(productIdentifier.ToLower());
		}
	}
	
	private void RegisterQueryInventory()
	{
		GoogleIABManager.queryInventorySucceededEvent	+= restoreQueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent 		+= restoreQueryInventoryFailedEvent;
	}
	
	private void UnregisterQueryInventory()
	{
		GoogleIABManager.queryInventorySucceededEvent	-= restoreQueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent 		-= restoreQueryInventoryFailedEvent;
	}
	
	/*----------------------- RESTAURACIÓN DE EMERGENCIA -------------------*/
	public void RestoreProducts(System.Action<List<InAppProduct>> productsToConsumeEvent)
	{
		// Handlers are added on each call and removed when that query succeeds or fails.
		RegisterQueryInventory();
		
		productsToConsumeEventCallback	= productsToConsumeEvent;
		
		// Queries the ids InAppShop loaded, which it lowercased when billing started.
		string[] productsToQuery		= InAppShop.Instance.GetProductIdentifiers();
		GoogleIAB.queryInventory( productsToQuery );
	}
	
	private void restoreQueryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		List<InAppProduct> productToConsume		= new List<InAppProduct>();
		
		for(int i=0; i<purchases.Count; i++)
		{
			if (purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				productToConsume.Add(new InAppProduct(purchases[i]));
			}
		}
		
		productsToConsumeEventCallback(productToConsume);
		
		UnregisterQueryInventory();
	}
	
	/// <summary>
	/// Logs and unsubscribes only; the restore callback is not called on this path.
	/// </summary>
	private void restoreQueryInventoryFailedEvent( string error )
	{
        Debug.Log("InAppShop -> Error: " + error);
		
		UnregisterQueryInventory();
	}
	
	
	/*----------------------- CONSUMIR -------------------------*/
	public void ConsumeProduct(string productIdentifier, System.Action<ConsumeFeedback, InAppProduct, string> consumeProductEvent)
	{	
		if (isFreeToConsume)
		{
			isFreeToConsume						= false;
			this.internalConsumeProductEvent	= consumeProductEvent;
						
			GoogleIAB.consumeProduct(productIdentifier.ToLower());
		}
	}
	
#region EVENTOS PURCHASE OPERATION
	/// <summary>
	/// Reports awaiting confirmation with a null product and the purchase data and signature packed
	/// into the error text. isFreeToPurchase stays false and the callback stays stored, so the
	/// final success or failure event still reaches it.
	/// </summary>
	private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{		
		if (this.internalPurchaseProductEvent != null)
		{
			this.internalPurchaseProductEvent(PurchaseFeedback.AwaitingConfirmationPurchase, null, string.Format("purchase_data:{0},signature:{1}", purchaseData, signature));
		}
	}

	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		// The transaction is saved before the callback runs.
		InAppTransaction transaction	= new InAppTransaction(purchase);
		InAppTransaction.SaveTransaction(transaction, GetCurrentXorTransactionCharacter());
		
		if (this.internalPurchaseProductEvent != null)
		{
			// The indexer needs the purchased productId to be a key in InAppShop's product
			// dictionary, which a successful inventory query fills.
			this.internalPurchaseProductEvent(PurchaseFeedback.SuccessfulPurchase, InAppShop.Instance.GetProducts()[purchase.productId], string.Empty);
		}
		
		// The flag is reset only after the callback, so a callback that starts a new purchase is
		// dropped, because the flag is still false.
		isFreeToPurchase					= true;		
		this.internalPurchaseProductEvent	= null;
	}

	private void purchaseFailedEvent(string error)
	{
		if (this.internalPurchaseProductEvent != null)
		{
			this.internalPurchaseProductEvent(PurchaseFeedback.FailedPurchase, null, error);
		}
		
		isFreeToPurchase					= true;
		this.internalPurchaseProductEvent	= null;
	}

	private void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		if (this.internalConsumeProductEvent != null)
		{
			// Same indexer precondition as for a successful purchase.
			this.internalConsumeProductEvent(ConsumeFeedback.SuccessfulConsume, InAppShop.Instance.GetProducts()[purchase.productId], string.Empty);
		}
		
		isFreeToConsume						= true;
		this.internalConsumeProductEvent	= null;
	}

	private void consumePurchaseFailedEvent(string error)
	{
		
		if (this.internalConsumeProductEvent != null)
		{
			// A failure reports a null product.
			this.internalConsumeProductEvent(ConsumeFeedback.FailedConsume, null, error);
		}
		
		isFreeToConsume						= true;
		this.internalConsumeProductEvent	= null;
	}


#endregion
}

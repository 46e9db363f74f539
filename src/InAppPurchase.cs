/*
 * Wraps the store layers behind one busy flag: Init asks InAppShop to load the registry's product
 * ids, while Purchase and RestoreProductAndroid hand their work to InAppShopController. Each
 * result comes back through an Internal_ handler, which clears processing and then fires the
 * caller's callback followed by the matching public event. Only one of init, purchase or restore
 * can run at a time, and purchase and restore are refused until an init succeeds. After a
 * successful init, products and receipts are copied from InAppShop's dictionaries and are later
 * looked up by productIdentifier.
 */
using UnityEngine;

using System.Collections.Generic;

public class InAppPurchase
{
	/// <summary>
	/// Lazily created by Instance; the private constructor keeps every caller on this one object.
	/// </summary>
	private static InAppPurchase	instance;
		
	private bool				initialized;	//	Si ha iniciado los productos
	/// <summary>
	/// Set by Init, Purchase and RestoreProductAndroid and cleared by the matching Internal_
	/// handler; while it is true, those entry points return ErrorBusy once their initialized check
	/// has passed.
	/// </summary>
	private bool				processing;		//	Si está ocupado
	/// <summary>
	/// Remembered by Purchase so that the purchase result can be reported with this class's own
	/// product, because the controller passes null as the product on failure.
	/// </summary>
	private string				lastProcessingProductId = string.Empty;
	
	private List<InAppProduct>	products;		//	Listado de productos disponibles
	/// <summary>
	/// Filled from InAppShop's purchased dictionary, which holds only Purchased-state items;
	/// RemoveProductFromReceipts also deletes from that dictionary.
	/// </summary>
	private List<InAppProduct>	receipts;		//	Listado de productos comprados anteriormente (no consumidos)
		
	/// <summary>
	/// Each callback is stored when its operation starts and is invoked before the public event;
	/// the init and purchase callbacks are nulled after use.
	/// </summary>
	private System.Action<InAppShop.ProductsResult>					OnInitFinishedCallback;
	private System.Action<IAPFeedback, InAppProduct, string>		OnPurchaseFinishedCallback;
	private System.Action<IAPFeedback, InAppProduct, string>		OnRestoreFinishedCallback;
	
	private InAppPurchase()
	{
		products = new List<InAppProduct>();
		receipts = new List<InAppProduct>();
	}
	
#region ##### MANAGER EVENTS
	
	public event System.Action<InAppShop.ProductsResult>								OnInitFinished;
	public event System.Action<IAPFeedback, InAppProduct, string>						OnPurchaseFinished;
	public event System.Action<IAPFeedback, InAppProduct, string>						OnRestoreFinished;
	
#endregion

#region ##### STATIC PROPS
	
	public static InAppPurchase Instance
	{
		get
		{
			if (instance == null)
			{
				instance	= new InAppPurchase();
			}
			
			return instance;
		}
	}
	
#endregion

	/// <summary>
	/// Appends without clearing, so it relies on initialized gating Init from running a second
	/// load.
	/// </summary>
	void InitInternalProductsList()
	{
		//	Almacenamos los productos obtenidos
		foreach(KeyValuePair<string, InAppProduct> keyProduct in InAppShop.Instance.GetProducts())
		{
			products.Add(keyProduct.Value);
		}
		
		//	Almacenamos los recibos anteriores e inicializamos los consumos pendientes
		foreach(KeyValuePair<string, InAppProduct> keyProduct in InAppShop.Instance.GetPurchasedProducts())
		{
			receipts.Add(keyProduct.Value);
		}
	}
	
	/// <summary>
	/// ToArray copies the list, so callers cannot add to or remove from the internal lists, though
	/// the product objects themselves are shared.
	/// </summary>
	public InAppProduct[] GetProducts()
	{
		return products.ToArray();
	}
	
	public InAppProduct[] GetReceipts()
	{
		return receipts.ToArray();
	}
	
	public bool Initialized
	{
		get { return initialized; }
	}
	
	public bool Processing
	{
		get { return processing; }
	}
	
	public string LastProcessingProductId
	{
		get { return lastProcessingProductId; }
	}
	
	public InAppProduct LastProcessingProduct
	{
		get { return GetProductById(lastProcessingProductId); }
	}
	
	/// <summary>
	/// Example: a first call with nothing running returns NoError and sets processing; a second
	/// call before the shop answers returns ErrorBusy; after a successful answer, every call
	/// returns AlreadyInitialized. A PRODUCTS_NOT_AVAILABLES answer leaves initialized false, so
	/// Init can be tried again.
	/// </summary>
	public IAPError Init(System.Action<InAppShop.ProductsResult> onInitFinished)
	{
		if (initialized == false)
		{
			if (processing == false)
			{				
				processing				= true;
				
				OnInitFinishedCallback	= onInitFinished;
				
				InAppShop.Instance.InitShopProducts(InAppProductsRegistry.GetLocalProductsIDS(),Internal_OnInitFinished);
				
				return IAPError.NoError;
			}
			
			return IAPError.ErrorBusy;
		}
		
		return IAPError.AlreadyInitialized;
	}
	
	/// <summary>
	/// The checks run in the order initialized, processing, then ProductExists, so an unknown id
	/// returns ProductNotExists without changing any state.
	/// </summary>
	public IAPError Purchase(string productId, System.Action<IAPFeedback, InAppProduct, string> onPurchaseFinished)
	{
		if (initialized == true)
		{
			if (processing == false)
			{
				if (ProductExists(productId) == true)
				{
					processing					= true;
					
					OnPurchaseFinishedCallback	= onPurchaseFinished;
					lastProcessingProductId		= productId;
					
					InAppShopController.Instance.PurchaseProduct(productId,Internal_OnPurchaseFinished);
					
					return IAPError.NoError;
				}
				
				return IAPError.ProductNotExists;
			}
			
			return IAPError.ErrorBusy;
		}
		
		return IAPError.NotYetInitialized;
	}
	
	/// <summary>
	/// Processing is cleared only in Internal_OnRestoreFinished, which the controller calls when
	/// its inventory query succeeds.
	/// </summary>
	public IAPError RestoreProductAndroid(System.Action<IAPFeedback, InAppProduct, string> onRestoreFinished)
	{
		if (initialized == true)
		{
			if (processing == false)
			{
				processing					= true;
				
				OnRestoreFinishedCallback	= onRestoreFinished;
				
				InAppShopController.Instance.RestoreProducts(Internal_OnRestoreFinished);
				
				return IAPError.NoError;
			}
			
			return IAPError.ErrorBusy;
		}
		
		return IAPError.NotYetInitialized;
	}

	private bool IsReceiptAvailableToConsume(string productId)
	{		
		//	Buscamos el producto dentro de los productos
		for(int i=0; i<receipts.Count; i++)
		{
			if (receipts[i].productIdentifier == productId)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Removes only the first matching receipt, then the first matching entry in InAppShop's
	/// purchased dictionary. The key is found first and removed after the loop, because removing
	/// from a Dictionary while enumerating it throws.
	/// </summary>
	private void RemoveProductFromReceipts(string productId)
	{
		int productIndex = -1;
		
		//	Buscamos el producto dentro de los productos
		for(int i=0; i<receipts.Count; i++)
		{
			if (receipts[i].productIdentifier == productId)
			{
				productIndex	= i;
				break;
			}
		}
		
		if (productIndex > -1)
		{
			receipts.RemoveAt(productIndex);
		}
		
		string foundKey = null;
		
		//	Eliminamos este item de la lista de purchasedProducts en InAppShop
		foreach(KeyValuePair<string, InAppProduct> keyProduct in InAppShop.Instance.GetPurchasedProducts())
		{						
			if (keyProduct.Value.productIdentifier == productId)
			{
				foundKey = keyProduct.Key;
				break;
			}
		}
		
		if (foundKey != null)
		{
			InAppShop.Instance.GetPurchasedProducts().Remove(foundKey);
		}
	}
	
	/// <summary>
	/// Linear search by exact, case-sensitive productIdentifier; it returns null when the id is
	/// absent, which ProductExists and LastProcessingProduct rely on.
	/// </summary>
	public InAppProduct GetProductById(string productId)
	{
		//	Buscamos el producto dentro de los productos
		for(int i=0; i<products.Count; i++)
		{
			if (products[i].productIdentifier == productId)
			{
				return products[i];
			}
		}
		
		return null;
	}
	
	public bool ProductExists(string productId)
	{
		return (GetProductById(productId) != null);
	}
	
//#######################################################################//
//#############               INTERNAL CALLS                    #########//
//#######################################################################//
	
	private void Internal_OnInitFinished(InAppShop.ProductsResult result)
	{
		// PRODUCTS_AWAITING matches neither branch, so processing stays true and no callback fires
		// until a final result arrives. Initialized and the lists are set before the callback, so
		// the callback can call Purchase straight away.
		if (result == InAppShop.ProductsResult.PRODUCTS_AVAILABLES)
		{
			processing	= false;
			initialized	= true;
			
			InitInternalProductsList();
			
			//	Enviar inicialización terminada
			this.RaiseInitFinished(result);
		}
		else if (result == InAppShop.ProductsResult.PRODUCTS_NOT_AVAILABLES)
		{
			processing	= false;
			
			//	Enviar inicialización terminada
			this.RaiseInitFinished(result);
		}
	}
	
	/// <summary>
	/// Each purchased product is reported as its own callback with successful purchase and consume
	/// feedback. An empty list fires no callback, but processing is still cleared.
	/// </summary>
	void Internal_OnRestoreFinished(List<InAppProduct> productsPurchased)
	{
		foreach(InAppProduct product in productsPurchased)
		{
			IAPFeedback feedback;
			feedback.purchaseFeedback				= InAppShopController.PurchaseFeedback.SuccessfulPurchase;
			feedback.consumeFeedback				= InAppShopController.ConsumeFeedback.SuccessfulConsume;
			feedback.purchaseError					= string.Empty;
			feedback.consumeError					= string.Empty;
			
			this.RaiseRestoreFinished(feedback, product, string.Empty);
		}
		
		OnRestoreFinishedCallback 	= null;
		processing					= false;
	}
	
	void Internal_OnPurchaseFinished(InAppShopController.PurchaseFeedback feedback, InAppProduct product, string error)
	{
		// A null error becomes fixed text, so callers always receive a non-null string.
		if (error == null)
		{
			error	= "UNKNOW ERROR, NULL STRING";
		}
		
		// AwaitingConfirmationPurchase matches none of these cases, so processing stays true and
		// nothing is reported until the controller sends success or failure.
		if ((feedback == InAppShopController.PurchaseFeedback.SuccessfulPurchase)
			|| (feedback == InAppShopController.PurchaseFeedback.FailedPurchase)
			|| (feedback == InAppShopController.PurchaseFeedback.CancelledPurchase)
			)
		{						
			processing		= false;
		
			IAPFeedback iapFeedback;
			iapFeedback.purchaseFeedback			= feedback;
			
			// Consume is reported as successful for a successful purchase and as failed otherwise;
			// no consume call is made here.
			iapFeedback.consumeFeedback				= 
				(feedback == InAppShopController.PurchaseFeedback.SuccessfulPurchase)?
					InAppShopController.ConsumeFeedback.SuccessfulConsume:
					InAppShopController.ConsumeFeedback.FailedConsume;
			
			iapFeedback.purchaseError				= error;
			iapFeedback.consumeError				= string.Empty;
			
			// Reports the product remembered by Purchase rather than the callback's own argument,
			// which is null on failure.
			this.RaisePurchaseFinished(iapFeedback, this.LastProcessingProduct, error);
		}
	}
	
	private void RaiseInitFinished(InAppShop.ProductsResult result)
	{
		// The private callback runs first and the public event second, and both receive the same
		// result.
		OnInitFinishedCallback.Invoke(result);
		OnInitFinishedCallback	= null;
		if (this.OnInitFinished != null)
			this.OnInitFinished(result);
	}
	
	private void RaisePurchaseFinished(IAPFeedback feedback, InAppProduct product, string error)
	{
		OnPurchaseFinishedCallback.Invoke( feedback, product, error);
		OnPurchaseFinishedCallback	= null;
		if (this.OnPurchaseFinished != null)
			this.OnPurchaseFinished(feedback, product, error);
	}
	
	private void RaiseRestoreFinished(IAPFeedback feedback, InAppProduct product, string error)
	{
		OnRestoreFinishedCallback.Invoke( feedback, product, error);
		if (this.OnRestoreFinished != null)
			this.OnRestoreFinished(feedback, product, error);
	}
	
}

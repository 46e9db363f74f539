/*
 * Loads the Google Play catalog for the app. InitShopProducts stores the ids and starts billing;
 * once billing is supported, the ids are lowercased and the inventory is queried. The inventory
 * result fills the purchased and available product dictionaries, sets shopResult, and fires the
 * stored callback once through OnInitFinished, which also removes the inventory handlers.
 * shopResult moves from NOT_AVAILABLES to AWAITING while a query runs and ends at AVAILABLES or
 * NOT_AVAILABLES.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class InAppShop 
{
	private const	string	APP_KEY	= "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

	private string[]											productIdentifiers;
	private InAppShop.ProductsResult	  						shopResult;
	private bool												canMakePayments;
	
	/// <summary>
	/// Both dictionaries are keyed by productId and returned directly, so callers such as
	/// InAppPurchase edit the live collections.
	/// </summary>
	private Dictionary<string, InAppProduct>		  			purchasedProducts = new Dictionary<string, InAppProduct>();
	private Dictionary<string, InAppProduct>					products = new Dictionary<string, InAppProduct>();
			
	private System.Action<InAppShop.ProductsResult>	            onInitFinished;
	
	private InAppShop()
	{	
		shopResult 			= ProductsResult.PRODUCTS_NOT_AVAILABLES;
		canMakePayments 	= false;
		
		// The billing handlers are added once, in the constructor, and stay for the object's
		// lifetime; only the inventory handlers are added and removed for each query.
		GoogleIABManager.billingSupportedEvent 		+= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent 	+= billingNotSupportedEvent;
	}
	
	private static readonly InAppShop instance = new InAppShop();
	
	//	Listado de productIds de los productos disponibles provenientes de Itunes Connect (o similar)
	public string[] GetProductIdentifiers() { return productIdentifiers; }
	
	// Si se pueden realizar pagos
	public bool CanMakePayments() { return canMakePayments; }
	
	// Listado de productos comprados
	public Dictionary<string, InAppProduct> GetPurchasedProducts() { return purchasedProducts; }
	
	// Listado de productos disponibles (Producto.productIdentifier)
	public Dictionary<string, InAppProduct> GetProducts() { return products; }
									
	// Resultado inicial del servicio de la tienda
	public InAppShop.ProductsResult GetShopResult() { return shopResult; }
	
	// Instancia singleton
	public static InAppShop Instance
	{							
		get { return instance; }
	}
		
	//  Resultado del proceso de búsqueda de productos de la tienda
	public enum ProductsResult
	{
		PRODUCTS_AVAILABLES 	= 0,
		PRODUCTS_NOT_AVAILABLES = 1,
		PRODUCTS_AWAITING		= 2
	}
			
	private void RegisterQueryInventory()
	{
		GoogleIABManager.queryInventorySucceededEvent	+= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent 		+= queryInventoryFailedEvent;
	}
	
	private void UnregisterQueryInventory()
	{
		GoogleIABManager.queryInventorySucceededEvent	-= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent 		-= queryInventoryFailedEvent;
	}
	
	public void InitShopProducts(string[] productsIds, System.Action<InAppShop.ProductsResult> initFinished )
	{		
		onInitFinished 			= initFinished;
		
		// After a successful load, a new call only replaces the stored callback and starts no
		// query.
		if (GetShopResult() != ProductsResult.PRODUCTS_AVAILABLES)
		{
			RegisterQueryInventory();
			
			productIdentifiers	= productsIds;
			GoogleIAB.init(APP_KEY);
			
			shopResult = ProductsResult.PRODUCTS_AWAITING;
		}
	}
	
	private void OnInitFinished()
	{
		if (onInitFinished != null)
		{
			onInitFinished(shopResult);
			onInitFinished = null;
		}
		
		UnregisterQueryInventory();
	}
		
	#region callbacks APP
	
	private void billingSupportedEvent()
	{
		GoogleIAB.setAutoVerifySignatures( true );
		
		canMakePayments 			= true;
		
		//	Convertimos a minúsculas los productos solicitados por el sistema
		for(int i=0; i<productIdentifiers.Length; i++)
		{
			// Lowercases the stored id array in place before querying; InAppShopController reuses
			// this same array for restores.
			productIdentifiers[i]	= productIdentifiers[i].ToLower();
		}
		
		GoogleIAB.queryInventory( productIdentifiers );
		
		shopResult 					= ProductsResult.PRODUCTS_AWAITING;
	}
	/// <summary>
	/// Reports NOT_AVAILABLES through the callback and removes the inventory handlers.
	/// </summary>
	private void billingNotSupportedEvent(string error)
	{
		canMakePayments 			= false;
		shopResult 					= ProductsResult.PRODUCTS_NOT_AVAILABLES;
		OnInitFinished();
	}

	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		//	Productos comprados y a consumir
		GetPurchasedProducts().Clear();
		for( int i = 0; i < purchases.Count; i++ )
		{	
			// Only Purchased-state purchases are kept, keyed by productId.
			if (purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				GetPurchasedProducts().Add(purchases[i].productId, new InAppProduct(purchases[i]));
			}
		}
		
		//	Productos disponibles para la compra
		GetProducts().Clear();
		
		for( int i = 0; i < skus.Count; i++ )
		{
			GetProducts().Add( skus[i].productId, new InAppProduct(skus[i]) );
		}		
		
		// shopResult is set before OnInitFinished, so the callback receives AVAILABLES.
		shopResult = ProductsResult.PRODUCTS_AVAILABLES;
		this.OnInitFinished();
		
        Debug.Log("****** STOREKIT EVENT HANDLER (Android) FINISH  => queryInventorySucceededEvent");
	}
	
	private void queryInventoryFailedEvent( string error )
	{
        Debug.Log("InAppShop -> Error: " + error);
		
		// Only the product list is cleared on failure; purchased products from an earlier load
		// remain.
		GetProducts().Clear();
		
		shopResult = ProductsResult.PRODUCTS_NOT_AVAILABLES;
		this.OnInitFinished();
	}
		
	#endregion	
}

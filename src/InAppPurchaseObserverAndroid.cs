/*
 * Tracks unconsumed Google Play purchases and allows one consume at a time. After Init subscribes
 * to GoogleIABManager, each inventory result and each successful purchase stores its
 * GooglePurchase keyed by productId, and a successful consume removes it, so the dictionary holds
 * purchases still waiting to be consumed. ConsumePurchase records the product and transaction
 * being consumed, and the next consume success or failure event clears that record and reports it
 * through the public events. Dispose unsubscribes and clears the dictionary, after which Init can
 * subscribe again.
 */
using UnityEngine;

using System.Collections.Generic;

public class InAppPurchaseObserverAndroid
{
	public enum ConsumeError
	{
		None,
		Busy,
		AlreadyProcessing,
		Invalid
	}
	
	private static InAppPurchaseObserverAndroid 	instance				= null;
	
	private bool 									initialized				= false;
	/// <summary>
	/// Keyed by productId, so a newer purchase of the same product replaces the older one.
	/// </summary>
	private Dictionary<string, GooglePurchase> 		transactions			= null;
	/// <summary>
	/// Empty means no consume is running; CanConsume and ConsumePurchase both test this.
	/// </summary>
	private string 									consumingTransaction	= string.Empty;
	private string 									consumingProduct		= string.Empty;
	
	private InAppPurchaseObserverAndroid()
	{
		initialized 			= false;
		transactions 			= new Dictionary<string, GooglePurchase>();
	}
	
#region EVENTS
		
	public event System.Action<List<GooglePurchase>, 		
							   List<GoogleSkuInfo>>					OnProductListReceived;
	
	public event System.Action<string, string>						OnPurchaseSuccess;
	
	public event System.Action<string, string>						OnConsumeSuccess;
	
	public event System.Action<string, string>						OnConsumeFail;
	
#endregion
	
	public static InAppPurchaseObserverAndroid GetInstance()
	{
		if (instance == null)
		{
			instance 	= new InAppPurchaseObserverAndroid();
		}
		
		return instance;
	}
			
	/// <summary>
	/// Returns false on a repeat call, which keeps the handlers from being added a second time.
	/// </summary>
	public bool Init()
	{
		if (initialized == false)
		{
			initialized 	= true;
			
			GoogleIABManager.queryInventorySucceededEvent	+= HandleProductListReceivedEvent;
			GoogleIABManager.purchaseSucceededEvent 		+= HandlePurchaseSuccessfulEvent;
			GoogleIABManager.consumePurchaseSucceededEvent 	+= HandleConsumeSuccessfulEvent;
			GoogleIABManager.consumePurchaseFailedEvent 	+= HandleConsumeFailedEvent;

			return true;
		}
		
		return false;
	}

	public bool Dispose()
	{
		if (initialized == true)
		{
			initialized = false;
		
			GoogleIABManager.queryInventorySucceededEvent	-= HandleProductListReceivedEvent;
			GoogleIABManager.purchaseSucceededEvent 		-= HandlePurchaseSuccessfulEvent;
			GoogleIABManager.consumePurchaseSucceededEvent 	-= HandleConsumeSuccessfulEvent;
			GoogleIABManager.consumePurchaseFailedEvent 	-= HandleConsumeFailedEvent;
			
			transactions.Clear();
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Inserts or overwrites, so for a given productId the last purchase seen wins.
	/// </summary>
	private void AddTransaction(GooglePurchase purchase)
	{
		if (transactions.ContainsKey(purchase.productId) == false)
		{
			transactions.Add(purchase.productId, purchase);
		}
		else
		{
			transactions[purchase.productId]	= purchase;
		}
	}
	
	private void RemoveTransaction(GooglePurchase purchase)
	{
		if (transactions.ContainsKey(purchase.productId) == true)
		{
			transactions.Remove(purchase.productId);
		}
	}
	
	public bool TransactionExists(string productId)
	{
		return transactions.ContainsKey(productId);
	}
	
	/// <summary>
	/// Caches purchases from any inventory query, including those started by InAppShop and
	/// InAppShopController, because they all share the same GoogleIABManager event. Purchases are
	/// stored whatever their purchaseState.
	/// </summary>
	private void HandleProductListReceivedEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		//	Almacenamos las posibles transacciones almacenadas
		for(int i=0; i<purchases.Count; i++)
		{
			AddTransaction(purchases[i]);
		}
		
		this.RaiseOnProductListReceived(purchases, skus);
	}
	
	private void HandlePurchaseSuccessfulEvent (GooglePurchase purchase)
	{
		if (purchase != null)
		{
			//	Almacenamos la transacción en la lista
			AddTransaction(purchase);
			
			this.RaiseOnPurchaseSuccess(purchase.productId, purchase.productId);
		}
	}
	
	/// <summary>
	/// The reported product and transaction are the ones stored by ConsumePurchase, while removal
	/// uses the event's productId. If no consume was recorded here, success is still reported, with
	/// empty strings.
	/// </summary>
	private void HandleConsumeSuccessfulEvent (GooglePurchase purchase)
	{
		if (purchase != null)
		{
			string transaction	= consumingTransaction;
			string product		= consumingProduct;
			
			consumingTransaction	= string.Empty;
			consumingProduct		= string.Empty;
			
			//	Eliminamos la transacción de la lista
			RemoveTransaction(purchase);
			
			this.RaiseOnConsumeSuccess(product, transaction);
		}
	}
	
	/// <summary>
	/// Unlike a success, a failure is reported only when ConsumePurchase recorded a consume;
	/// otherwise it is ignored.
	/// </summary>
	private void HandleConsumeFailedEvent(string error)
	{
		//	Indicamos el error en el consumo
		if (consumingTransaction != string.Empty)
		{
			string transaction		= consumingTransaction;
			string product			= consumingProduct;
			
			consumingTransaction	= string.Empty;
			consumingProduct		= string.Empty;
			
			this.RaiseOnConsumeFail(product, transaction);
		}
	}
	
	/// <summary>
	/// Example: with nothing running, ConsumePurchase("a","t1") returns None; another call with
	/// "t1" returns AlreadyProcessing, and one with "t2" returns Busy, until the success or failure
	/// event clears the record. Only productId is checked for emptiness, and transactionId is
	/// passed to GoogleIAB.consumeProduct as given.
	/// </summary>
	public ConsumeError ConsumePurchase(string productId, string transactionId)
	{
		if (consumingTransaction == string.Empty)
		{
			if (string.IsNullOrEmpty(productId) == false)
			{
				consumingTransaction 	= transactionId;
				consumingProduct		= productId;
				
				GoogleIAB.consumeProduct(transactionId);
				
				return ConsumeError.None;
			}
			
			return ConsumeError.Invalid;
		}
		else if (consumingTransaction == transactionId)
		{
			return ConsumeError.AlreadyProcessing;
		}
		
		return ConsumeError.Busy;
	}
	
	public bool CanConsume
	{
		get { return consumingTransaction == string.Empty; }
	}
	
	public string ConsumingTransaction
	{
		get { return consumingTransaction; }
	}
	
	/// <summary>
	/// Clears the caller's list, fills it with new GooglePurchase objects built from each cached
	/// entry, and returns the count.
	/// </summary>
	public int GetAllWaitingTransactions(ref List<GooglePurchase> purchases)
	{
		purchases.Clear();
		
		foreach(KeyValuePair<string, GooglePurchase> purchase in transactions)
		{
			purchases.Add(CopyTransaction(purchase.Value));
		}
		
		return (transactions.Count);
	}
	
	public int GetAllWaitingTransactionsCount()
	{
		return transactions.Count;
	}
	
	private GooglePurchase CopyTransaction(GooglePurchase purchase)
	{
		return new GooglePurchase(purchase);
	}
	
//#######################################################################//
//#############               USER CALLBACK CALLS               #########//
//#######################################################################//
	
	void RaiseOnProductListReceived (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (this.OnProductListReceived != null)
			this.OnProductListReceived(purchases, skus);
	}
	
	void RaiseOnPurchaseSuccess(string productId, string transactionId)
	{
		if (this.OnPurchaseSuccess != null)
			this.OnPurchaseSuccess(productId, transactionId);
	}
	
	void RaiseOnConsumeSuccess(string productId, string transactionId)
	{
		if (this.OnConsumeSuccess != null)
			this.OnConsumeSuccess(productId, transactionId);
	}
	
	void RaiseOnConsumeFail(string productId, string transactionId)
	{
		if (this.OnConsumeFail != null)
			this.OnConsumeFail(productId, transactionId);
	}	
}

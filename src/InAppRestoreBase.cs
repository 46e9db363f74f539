/*
 * Base for platform restore helpers that turns an IAPFeedback into success or failure and lets
 * subclasses hook in through the Internal_ virtual methods. On success, it grants the
 * infinite-credits item through AddProduct and then calls the callback given to the constructor.
 * Each subclass chooses how a restore starts by overriding IAPRestoreProduct.
 */
using UnityEngine;

using GameProducts;

public abstract class InAppRestoreBase
{
	//	Eventos
	public event System.Action OnProductReady;
		
	private System.Action 			onProductPurchased;
	private System.Action			onPurchaseFailed;
	
	// IAP purchase restoration
	public abstract void IAPRestoreProduct();

	protected abstract void InternalDealloc();
	
	protected InAppRestoreBase()
	{
	}
	
	public InAppRestoreBase(System.Action iOnProductPurchased, System.Action iOnPurchaseFailed)
	{
		onProductPurchased 		    = iOnProductPurchased;
		onPurchaseFailed 		    = iOnPurchaseFailed;
	}
	
	/// <summary>
	/// The finalizer drops the success callback and lets the subclass release what it registered,
	/// through InternalDealloc.
	/// </summary>
	~InAppRestoreBase()
	{
		this.Dealloc();
	}

	public void Init()
	{
		InAppPurchaseInitializer.Init(OnProductsAvailable, OnProductsNotAvailable);
	}
	
	private void OnProductsAvailable()
	{
		if (OnProductReady != null)
			OnProductReady();
	}
	
	private void OnProductsNotAvailable()
	{
	}
	
	public void IAPBuyProduct(string iapProductId)
	{
		PurchaseDispatcher.Instance.BuyProduct(iapProductId, OnPurchaseFinished);
	}
	
	protected void OnPurchaseFinished(IAPFeedback feedback, InAppProduct product, string error)
	{
		// SuccessfulRestore counts as a purchase too; every other feedback, including awaiting
		// confirmation, takes the failure path.
		bool purchased = 	feedback.purchaseFeedback == InAppShopController.PurchaseFeedback.SuccessfulPurchase
							|| feedback.purchaseFeedback == InAppShopController.PurchaseFeedback.SuccessfulRestore;
		if (purchased)
		{
			OnPurchaseSuccess(product); 
		}
		else
		{
			OnPurchaseFailed(product, error); 
		}
	}
	
	private void Dealloc()
	{
		this.onProductPurchased 	= null;
		this.InternalDealloc();
	}
	
	protected virtual void InternalOnPurchaseSuccess(InAppProduct product)
	{
	}
	
	protected virtual void InternalOnPurchaseFailed(InAppProduct product, string error)
	{
	}
	
	/// <summary>
	/// The subclass hook runs before the item is granted and before the caller's callback.
	/// </summary>
	private void OnPurchaseSuccess(InAppProduct product)
	{
		InternalOnPurchaseSuccess(product);
		AddProduct(product.productIdentifier); 
		onProductPurchased();
	}

	private void OnPurchaseFailed(InAppProduct product, string error)
	{
		InternalOnPurchaseFailed(product, error);
		onPurchaseFailed();
	}
	
	protected void AddProduct(string productIdentifier)
	{
		// Only the "infinitecredits" id has any effect: the item and the ad flag are set once,
		// while AddAllCredits runs on every call, including repeat restores.
		if (productIdentifier == "infinitecredits")			
		{
			if (! FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HasItem( StaticConf.Management.PlayerItemsIds.InfiniteCredits))
			{	
				FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.AddItem(StaticConf.Management.PlayerItemsIds.InfiniteCredits);
				InMobiWrapper.Instance.HasPurchasedAdvDisabler = true;
			}
			GameLogic.GameInfo.AddAllCredits(); 
		}
	}
}

/*
 * Singleton that loads the shop catalogue and drives purchases of gold and money products. Init
 * loads the ShopProducts asset from Resources, and Deinit drops it and unloads unused assets.
 * OnShopOpen and OnShopClose add and remove one subscription to the Android observer's success
 * event. Crediting happens only in that handler, so transactions are credited only while the shop
 * is open. A product click posts an intention metric and requests the purchase. The purchase
 * callback removes the popup on success, while any immediate or reported failure shows a localized
 * error popup.
 */
using System;

using UIMenu;
using GameLogic;


namespace GameProducts {
  [Serializable]
  public class PurchaseDispatcher {
    private static readonly PurchaseDispatcher instance;

    [UnityEngine.SerializeField]
    private ShopProducts products;

    private bool shopActive;
    private bool initialized;

    private PurchaseDispatcher() { }
    /// <summary>
    /// The static constructor creates the single instance before the class is first used.
    /// </summary>
    static PurchaseDispatcher() { instance = new PurchaseDispatcher(); }
    public static PurchaseDispatcher Instance { get {return instance;} }

    private const string inAppPurchaseMoneyGoldShopProducts = "InAppPurchase/MoneyGoldShopProducts";

    public bool Initialized { get { return initialized; } }

    public void Init() {
      // Until Init runs, products is null, so ContainsProduct, the id lookups and users of
      // Products all depend on Init having been called.
      products = UnityEngine.Resources.Load<ShopProducts>(inAppPurchaseMoneyGoldShopProducts);

      initialized = true;
    }

    public void Deinit() {
      products = null;
      // Dropping the reference first lets UnloadUnusedAssets release the catalogue asset.
      UnityEngine.Resources.UnloadUnusedAssets();

      initialized = false;
    }

    public bool ContainsProduct(string id) {
      return products.ContainsProduct(id);
    }

    public ShopProducts Products {
      get {return products;}
    }

    #region managing purchase

    public void OnShopOpen()
    {
      // The flag stops repeated opens from subscribing the handler twice and posting the menu-tap
      // metric again; close likewise unsubscribes only once.
      if (!shopActive) {
        shopActive = true;
        InAppPurchaseObserverAndroid.GetInstance().OnPurchaseSuccess += HandleOnTransactionSuccess;
        MetricsEvents.Post_IAP_MENU_TAP();
      }
    }

    public void OnShopClose() {
      if (shopActive) {
        InAppPurchaseObserverAndroid.GetInstance().OnPurchaseSuccess -= HandleOnTransactionSuccess;
        shopActive = false;
      }
    }

    void HandleOnTransactionSuccess(string productId, string transactionId) {
      OnSuccessfullTransaction(productId, transactionId);
    }

    private void CountlyGoldMoneyIntention(string id) {
      // The indexer returns null for an unknown id, so the id has to be in the catalogue. Product
      // types other than Gold and Money post nothing.
      Product product = products[id];
      switch (product.Type) {
        case ProductType.Gold:
          MetricsEvents.PostPurchaseIntentionGold(product.EuroPrice, product.Bonus, id);
          break;
        case ProductType.Money:
          MetricsEvents.PostPurchaseIntentionMoney(product.EuroPrice, product.Bonus, id);
          break;
      }
    }

    public void OnProductClick(string id)
    {
      CountlyGoldMoneyIntention(id);
      BuyProduct(id, OnProductPurchase);
    }

    public void BuyProduct(string id, Action<IAPFeedback, InAppProduct, string> onProductPurchase) {
      // Only a synchronous error from Purchase shows the popup here; later results arrive through
      // onProductPurchase.
      IAPError errorId = InAppPurchase.Instance.Purchase(id, onProductPurchase);
      if (errorId != IAPError.NoError) {
        ErrorPopup();
      }
    }

    private void OnProductPurchase(IAPFeedback feedback, InAppProduct product, string errorInfo) {
      // Success needs both the purchase and its consumption to succeed; any other combination is
      // handled as a failure.
      if (feedback.purchaseFeedback == InAppShopController.PurchaseFeedback.SuccessfulPurchase && feedback.consumeFeedback == InAppShopController.ConsumeFeedback.SuccessfulConsume) {
        OnSuccessfullPurchase(product.productIdentifier);
      } else {
        OnFailedPurchase(feedback.completeError);
      }
    }

    private void AddToPlayerMoney(int iMoneyAmount, string productId, string transactionId) {
      GameInfo.AddMoney(iMoneyAmount, productId, transactionId);
    }

    private void AddToPlayerGold(int iGoldAmount, string productId, string transactionId) {
      GameInfo.AddGolds(iGoldAmount, productId, transactionId);
    }

    private void AddToPlayerMoney(int iMoneyAmount) {
      GameInfo.AddMoney(iMoneyAmount);
    }

    private void AddToPlayerGold(int iGoldAmount) {
      GameInfo.AddGolds(iGoldAmount);
    }

    private void OnSuccessfullPurchase(string idProduct)
    {
      Product product = products[idProduct];
      UIController.Menu.RemovePopup("PopupContent".GetHashCode());
    }

    /// <summary>
    /// Gold products add their bonus to gold and money products add it to money, each with the
    /// product and transaction ids, and then post the matching metric. Other types credit nothing.
    /// </summary>
    private void OnSuccessfullTransaction(string idProduct, string idTransaction)
    {
      var product = products[idProduct];
      switch (product.Type)
      {
        case ProductType.Gold:
          AddToPlayerGold(product.Bonus, idProduct, idTransaction);
          MetricsEvents.PostPurchaseGold(product.EuroPrice, product.Bonus, idProduct);					
          break;
        case ProductType.Money:
          AddToPlayerMoney(product.Bonus, idProduct, idTransaction);					
          MetricsEvents.PostPurchaseMoney(product.EuroPrice, product.Bonus, idProduct);
          break;
      }
    }

    /// <summary>
    /// Removes the generic popup first so that the OK popup with the failure text replaces it.
    /// </summary>
    private static void ErrorPopup() {
      UIController.Menu.RemovePopup("PopupContent".GetHashCode());
      PopupMessageOkParam param = new PopupMessageOkParam();
      param.message = LanguageLabelManager.Instance().GetText("InAppPurchaseFailedPurchase");
      UIController.Menu.ShowPopup("PopupContentOk".GetHashCode(), param);
    }

    /// <summary>
    /// Every non-success feedback posts the same cancelled metric before showing the error popup.
    /// </summary>
    private void OnFailedPurchase(string errorId) {
      MetricsEvents.Post_IAP_Cancelled();
      ErrorPopup();
    }

    #endregion
  }
}

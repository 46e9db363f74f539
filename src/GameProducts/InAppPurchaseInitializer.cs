/*
 * Starts in-app purchasing and reports product availability through two stored callbacks. Init
 * saves the callbacks. If the store is not yet initialized, Init subscribes OnInitComplete to
 * OnInitFinished and starts initialization, showing a localized popup when Init returns an error.
 * Otherwise it reports availability at once. When products are available, the shop catalogue is
 * synced with the store before the callback runs. Deinit unsubscribes and clears both callbacks.
 */
using System;

using static InAppShop;
using UIMenu;


namespace GameProducts {
  public class InAppPurchaseInitializer  {
    private static Action onProductsAvailable;
    private static Action onProductsNotAvailable;

    public static void Init(Action iOnProductsAvailable, Action iOnProductsNotAvailable) {
      onProductsAvailable = iOnProductsAvailable;
      onProductsNotAvailable = iOnProductsNotAvailable;
      // The result arrives through the OnInitFinished event, so Init itself is given a handler
      // that does nothing.
      if (!InAppPurchase.Instance.Initialized) {
        InAppPurchase.Instance.OnInitFinished += OnInitComplete;
        var errorId = InAppPurchase.Instance.Init(OnInitCompleteEmpty);
        if(errorId != IAPError.NoError) {
          var param = new UIMenu.PopupMessageOkParam();
          param.message = LanguageLabelManager.Instance().GetText("InAppPurchaseFailedInit");
          UIController.Menu.ShowPopup("PopupContentOk".GetHashCode(), param);
        }
      } else {
        // An already initialized store goes straight to the available branch without waiting for
        // an event.
        OnInitComplete(ProductsResult.PRODUCTS_AVAILABLES);
      }
    }

    public static void Deinit() {
      InAppPurchase.Instance.OnInitFinished -= OnInitComplete;
      onProductsAvailable = null;
      onProductsNotAvailable = null;
    }

    private static void OnInitCompleteEmpty(ProductsResult res) {}

    private static void OnInitComplete(ProductsResult res) {
      // Any other result value calls neither callback.
      switch (res) {
        case ProductsResult.PRODUCTS_AVAILABLES:
          PurchaseDispatcher.Instance.Products.CheckProducts(InAppPurchase.Instance.GetProducts());
          if (onProductsAvailable != null) {
            onProductsAvailable();
          }
          break;
        case ProductsResult.PRODUCTS_NOT_AVAILABLES:
          if (onProductsNotAvailable != null) {
            onProductsNotAvailable();
          }
          break;
      }
    }
  }
}

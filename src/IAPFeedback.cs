/*
 * Pairs the purchase and consume outcomes of one in-app purchase with their error texts.
 */
using UnityEngine;


public struct IAPFeedback
{
    public InAppShopController.PurchaseFeedback purchaseFeedback;
    public InAppShopController.ConsumeFeedback consumeFeedback;

    public string purchaseError;
    public string consumeError;

    /// <summary>
    /// Joins both errors with a space; when both are null it yields a single space.
    /// </summary>
    public string completeError { get { return purchaseError +" "+ consumeError; } }

    public static IAPFeedback Success
    {
        get
        {
            IAPFeedback ret = new IAPFeedback();
            ret.purchaseFeedback = InAppShopController.PurchaseFeedback.SuccessfulPurchase;
            ret.consumeFeedback = InAppShopController.ConsumeFeedback.SuccessfulConsume;
            return ret;
        }
    }
}

/*
 * Finishes consumable purchases that the store still reports as waiting, granting their money or
 * gold one at a time. BeginRestore collects them into a queue and, if there are any, subscribes to
 * the Android observer's consume events and shows a confirmation popup. Confirming starts
 * processing, and after that each consume success or failure pops and grants the next item. When
 * the queue empties, or an item is neither Money nor Gold, EndRestore unsubscribes and calls the
 * completion callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InAppAndroidPendingTransactionsRestore
{
    #region CTorAndVars
    private Action onRestoreCompleteCallback;
    private GameProducts.ShopProducts iapConf;
    private Queue<TransactionToRestore> transactionsToRestore;
    /// <summary>
    /// Becomes true only after the player confirms the popup, and false again in EndRestore;
    /// BeginRestore refuses to run while it is set.
    /// </summary>
    private bool processing;

    public InAppAndroidPendingTransactionsRestore()
    {
        iapConf = GameProducts.PurchaseDispatcher.Instance.Products;
        transactionsToRestore = new Queue<TransactionToRestore>();
    }
    #endregion

    #region ExposedMethods

    public bool BeginRestore(Action onRestoreComplete)
    {
        if (!processing)
        {
            onRestoreCompleteCallback = onRestoreComplete;
            int transactionsCount = GetTransactionsToRestore();

            if (transactionsCount > 0)
            {
                InAppPurchaseObserverAndroid.GetInstance().OnConsumeSuccess += HandleOnConsumeSuccess;
                InAppPurchaseObserverAndroid.GetInstance().OnConsumeFail += HandleOnConsumeFail;
                ShowInterruptedPurchasePopUp();
            }
            else
            {
                // With nothing to restore, the callback runs at once, and no events or popup are
                // set up.
                onRestoreComplete();
            }

            // True means the restore was accepted, not that it has finished.
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion

    #region PrivateMethods

    private void EndRestore()
    {
        processing = false;
        InAppPurchaseObserverAndroid.GetInstance().OnConsumeSuccess -= HandleOnConsumeSuccess;
        InAppPurchaseObserverAndroid.GetInstance().OnConsumeFail -= HandleOnConsumeFail;

        if (onRestoreCompleteCallback != null)
        {
            onRestoreCompleteCallback();
        }
    }

    #endregion

    #region EventHandlers

    void HandleOnConsumeFail(string productId, string transactionId)
    {
        // A failed consume still moves on, so one failure doesn't stall the rest of the queue.
        ProcessRestore();
    }

    void HandleOnConsumeSuccess(string productId, string transactionId)
    {
        ProcessRestore();
    }

    #endregion

    #region UtilityMethods

    private int GetTransactionsToRestore()
    {
        // The queue is rebuilt from scratch each time, dropping any items left over from an
        // earlier run.
        transactionsToRestore.Clear();
        List<GooglePurchase> storeTransactions = new List<GooglePurchase>();
        InAppPurchaseObserverAndroid.GetInstance().GetAllWaitingTransactions(ref storeTransactions);

        for (int i = 0; i < storeTransactions.Count; i++)
        {
            GameProducts.Product product = iapConf[storeTransactions[i].productId];

            // Only consumable products are queued; any other purchasing type is left alone.
            if (product.PurchasingType == GameProducts.PurchasingType.Consumable)
            {
                transactionsToRestore.Enqueue(new TransactionToRestore(product, storeTransactions[i].productId));
            }
        }

        return transactionsToRestore.Count;
    }

    private void StartProcessRestore()
    {
        if (!processing)
        {
            processing = true;
            // Grants the first item right away; later ones wait for consume events.
            ProcessRestore();
        }
    }

    private void ProcessRestore()
    {
        bool anyTransaction = RestoreNextTransaction();

        // false covers both an empty queue and an item that could not be granted, and either one
        // ends the restore.
        if (!anyTransaction)
        {
            EndRestore();
        }
    }

    private bool RestoreNextTransaction()
    {
        if (transactionsToRestore.Count > 0)
        {
            TransactionToRestore toRestore = transactionsToRestore.Dequeue();

            if (toRestore != null)
            {
                // Money and Gold products each grant their Bonus amount; a product of any other
                // type returns false, which ends the restore even if items are still queued.
                if (toRestore.product.Type == GameProducts.ProductType.Money)
                {
                    GameLogic.GameInfo.AddMoney(toRestore.product.Bonus, toRestore.product.ID, toRestore.transactionId);
                    return true;
                }
                else if (toRestore.product.Type == GameProducts.ProductType.Gold)
                {
                    GameLogic.GameInfo.AddGolds(toRestore.product.Bonus, toRestore.product.ID, toRestore.transactionId);
                    return true;
                }
            }
        }

        return false;
    }

    #endregion

    #region Popup
    private void ShowInterruptedPurchasePopUp()
    {
        string atlasChosen = "character_shopowner";
        UIMenu.PopupMessageChooseParam popParam = new UIMenu.PopupMessageChooseParam
        {
            message = LanguageLabelManager.Instance().GetText("restoreInterruptedPurchaseMessage"),
            iconName = atlasChosen,
            labelName = LanguageLabelManager.Instance().GetText("restoreInterruptedPurchaseTitle"),
            atlasName = "StaffContentAtlas_850",
            labelPriceName = string.Empty,
            iconPriceName = string.Empty,
            atlasIconPriceName = string.Empty,
            callBackYes = StartProcessRestore,
            yesEnabled = true,
            yesLabel = LanguageLabelManager.Instance().GetText("proceed")
        };

        // The popup is chosen by the hash code of its name string.
        UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), popParam);

    }
    #endregion

    #region InternalClasses

    private class TransactionToRestore
    {
        #region Vars
        public readonly string transactionId;
        public readonly GameProducts.Product product;
        #endregion

        public TransactionToRestore(GameProducts.Product product, string transaction)
        {
            transactionId = transaction;
            this.product = product;
        }
    }
    #endregion
}

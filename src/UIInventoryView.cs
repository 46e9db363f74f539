/*
 * Declares the receiver that inventory UI commands call with an action and an optional item. The
 * view implements it by returning without acting on any action.
 */
using UnityEngine;
using System;
using UIMenu;

public interface InventoryCommandReceiverInterface
{
    void Action(InventoryActionEnum i_action, UIInventoryItem i_uiItem);
}

public class UIInventoryView : MonoBehaviour, InventoryCommandReceiverInterface
{
    #region InventoryCommandReceiver implementation
    public void Action(InventoryActionEnum i_action, UIInventoryItem i_uiItem)
    {
        return;
    }
#endregion
}

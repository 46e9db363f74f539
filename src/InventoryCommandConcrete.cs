/*
 * Command that stores an action and UI item through SetAction and forwards them to its receiver on
 * Execute; without SetAction it sends the defaults.
 */
using UnityEngine;
using FootballManagement;

public class InventoryCommandConcrete : InventoryCommandInterface
{
    private UIInventoryItem m_uiItem;
    private InventoryCommandReceiverInterface m_receiver;
    private InventoryActionEnum m_action;

    public InventoryCommandConcrete(InventoryCommandReceiverInterface i_receiver)
    {
        m_receiver = i_receiver;
    }

    public void SetAction(InventoryActionEnum i_action, UIInventoryItem i_uiItem)
    {
        m_action = i_action;
        m_uiItem = i_uiItem;
    }

    public void Execute()
    {
        m_receiver.Action(m_action, m_uiItem);
    }
}

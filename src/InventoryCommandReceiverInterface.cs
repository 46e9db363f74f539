/// <summary>
/// Receives an inventory action directly; the invoker item defaults to null.
/// </summary>
public interface InventoryCommandReceiverInterface
{
    void Action(InventoryActionEnum i_action, UIInventoryItem i_invoker = null);
}

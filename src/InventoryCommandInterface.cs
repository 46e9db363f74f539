/// <summary>
/// SetAction takes an action and an optional invoker item; Execute takes nothing.
/// </summary>
public interface InventoryCommandInterface
{
    void Execute();
    void SetAction(InventoryActionEnum i_action, UIInventoryItem i_invoker = null);
}

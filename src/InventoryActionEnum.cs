/// <summary>
/// Zero-based inventory actions, taken by command SetAction and by receiver Action.
/// </summary>
public enum InventoryActionEnum
{
    TOGGLE_SELECTION,
    TOGGLE_SELECTED_EQUIP,
    TOGGLE_EQUIP,
    SELECT_ITEM,
    REMOVE_SELECTED_ITEM,
    BUY_THREE_SLOTS,
    RESET_INVENTORY,
    USE_EQUIPMENT,
    UPDATE_VIEW
}

/*
 * Kind of player item and its ownership state; both enums start numbering at 1.
 */
namespace FootballManagement
{
    public enum PlayerItemType
    {
        Consumable = 1,
        Item
    }

    public enum PlayerItemOwnershipStatus
    {
        Purchasing = 1,
        Owned
    }
}

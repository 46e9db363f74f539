/*
 * Inventory localization keys, each value prefixed Inventory-, for equipping, removing, discarding
 * and capacity messages. Some values differ from their constant names, such as InventoryFull
 * mapping to Inventory-FullMessage.
 */
namespace LanguageKeys
{
    public static class InventoryCloset
    {
        public const string InventoryKey        = "Inventory-InventoryKey";
        public const string EquipKey            = "Inventory-EquipKey";
        public const string UnquipKey           = "Inventory-UnquipKey";
        /// <summary>
        /// The value ends in Key even though the constant name does not.
        /// </summary>
        public const string EquipmentFull       = "Inventory-EquipmentFullKey";
        public const string AlreadyEquippedKey  = "Inventory-AlreadyEquippedKey";

        public const string GenericNameKey = "Inventory-GenericNameKey"; /*{Name} = [0], {TeamName} = [1]*/
        public const string Remove = "Inventory-Remove";
        public const string RemoveConfirmQuestion = "Inventory-RemoveConfirmQuestion";
        public const string DiscardExtraItemQuestion = "Inventory-DiscardExtraItemQuestion";

        public const string GenericDescriptionKey   = "Inventory-GenericDescriptionKey";
        public const string InventoryFull           = "Inventory-FullMessage";
    }
}

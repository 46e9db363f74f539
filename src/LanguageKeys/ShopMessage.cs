/*
 * Shop localization keys for equip states and drink quantity; only DrinksQuantity keeps a Key
 * suffix.
 */
namespace LanguageKeys
{
    public static class ShopMessage
    {
        public const string ShopEquippedMessage = "ShopEquippedMessage";
        public const string ShopEquipMessage    = "ShopEquipMessage";
        public const string DrinksQuantity      = "DrinksQuantityKey";
    }
}

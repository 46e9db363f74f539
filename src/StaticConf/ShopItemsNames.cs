/*
 * Shop item name strings; the ticket item is "eventTicket".
 */
namespace StaticConf 
{
    public static class ShopItemsNames
    {
        public const string ticket =  "eventTicket";
    }
}

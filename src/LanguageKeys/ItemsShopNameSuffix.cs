namespace LanguageKeys
{
    public static class ItemsShopNameSuffix
    {
        //concatenate the id view with one of these suffix to obtain the language key:
		public const string     idName              = "-name";
		
        //used by ItemsShopSlots.UpdateSlot
        public const string     placeHolderForValue = "<>";
        public const string     discountItemName    = "<discountItemName>";
        public const string     discountItemType    = "<discountItemType>";
        public const string     ticketQuestNum      = "<ticketQuestNum>";
        public const string     ticketQuestReward   = "<ticketQuestReward>";
        public const string     ticketQuestAssistDistance = "<ticketQuestAssistDistance>";

        /// <summary>
        /// Gold placeholder; it follows the same token convention as above.
        /// </summary>
        public const string     goldSuffix          = "<gold>";
        
    }
}

/*
 * Popup localization keys for shop prompts, money and gold shortages, contract negotiation, yes,
 * no and cancel buttons, in-app purchase failures and quitting. SkillId differs from the rest: its
 * value has the form of a bracketed token, not a plain key name.
 */
namespace LanguageKeys
{
    public static class PopUpMessage
    {
        public const string PopupItemsShopMessage		    = "PopupItemsShopMessage";
        public const string PopupMessageBuyMoney		    = "PopupMessageBuyMoney";
        public const string PopupMessageNewGame				= "PopupMessageNewGame";
	    /// <summary>
	    /// Values keep the spelling NoEnought; lookups depend on matching it exactly.
	    /// </summary>
	    public const string NoEnoughtMoney				    = "NoEnoughtMoney";
	    public const string NoEnoughtGold					= "NoEnoughtGold";
	    public const string PopupEventQuestTitle			= "PopupEventQuestTitle";
	    /// <summary>
	    /// The only value here that starts with a lowercase letter.
	    /// </summary>
	    public const string GoToShop						= "goToShop";
        public const string PopupContractMessage			= "PopupContractMessage";
        public const string PopupContractNegotiationSucces	= "PopupContractNegotiationSucces";
        public const string PopupContractNegotiationFail	= "PopupContractNegotiationFail";
        public const string PopupContractFail				= "PopupContractFail";
        public const string YesMessage	                    = "YesMessage";
        public const string YesMessageShare                 = "YesMessageShare";
        public const string NoMessage	                    = "NoMessage";
        public const string CancelMessage	                = "CancelMessage";
        public const string InAppPurchaseFailedInit	        = "InAppPurchaseFailedInit";
        public const string InAppPurchaseFailedPurchase	    = "InAppPurchaseFailedPurchase";
        public const string ApplicationQuitKey              = "ApplicationQuitKey";
        public const string SkillId                         = "<skillid>";
    }
}

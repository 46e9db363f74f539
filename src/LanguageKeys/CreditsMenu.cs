/*
 * Localization keys for the credits menu; only the energy key is lowercase.
 */
namespace LanguageKeys
{
	public static class CreditsMenu
	{
		public const string TimeToNextCredits	= "TimeToNextCredits";
		public const string CreditsFull			= "CreditsFull";
		public const string Request				= "Request";
		public const string AskYourFriends		= "AskYourFriends";
		public const string Energy				= "energy";
    }
}

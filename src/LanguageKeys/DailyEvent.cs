/*
 * Holds the single localization key for a daily event's remaining time.
 */
namespace LanguageKeys
{
	public static class DailyEvent
	{
		public const string timeRemaining = "timeRemaining";
	}
}

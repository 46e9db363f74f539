/*
 * Multiplayer localization keys, each value prefixed Multiplayer-, for friends lists, match lists,
 * results, turn state and connection errors. Several values differ from their constant names, so
 * renaming either side must be matched in the translation data.
 */
namespace LanguageKeys
{
	public static class Multiplayer
	{
		public const string FailedRetrivingFriendsList 	= "Multiplayer-FailedRetrivingFriendsListKey";
        public const string PleaseWait                  = "Multiplayer-PleaseWaitKey";
        /// <summary>
        /// NoPlayerWasFound maps to NoPlayerFounded, without the Key suffix most entries here
        /// carry.
        /// </summary>
        public const string NoPlayerWasFound		    = "Multiplayer-NoPlayerFounded";
		public const string Challenge					= "Multiplayer-Challenge";
		public const string InProgress					= "Multiplayer-InProgressKey";
		/// <summary>
		/// RunningMatches maps to the WaitingForTheOpponentKey entry, not to a RunningMatches one.
		/// </summary>
		public const string RunningMatches				= "Multiplayer-WaitingForTheOpponentKey";
        public const string CompletedMatches			= "Multiplayer-CompletedMatchesKey";
        public const string ResignedMatches             = "Multiplayer-ResignedMatchesKey";
		public const string Victory						= "Multiplayer-VictoryKey";
		public const string Loss						= "Multiplayer-LossKey";
		public const string Draw						= "Multiplayer-DrawKey";
		public const string Resigned					= "Multiplayer-ResignedKey";
		public const string LevelShort					= "Multiplayer-LevelShortKey";
        public const string JoinMatches                 = "Multiplayer-JoinMatchKey";
        public const string NoMatchFounded              = "Multiplayer-NoMatchFoundedKey";
		/// <summary>
		/// The two turn-state keys map to YourTurn and OpponentTurn rather than to InProgress
		/// names.
		/// </summary>
		public const string InProgressPlay				= "Multiplayer-YourTurn";
		public const string InProgressWait				= "Multiplayer-OpponentTurn";
		public const string ConnectionErrorTitle		= "Multiplayer-ConnectionErrorTitle";
		public const string ConnectionErrorMessage		= "Multiplayer-ConnectionErrorMessage";
	}
}

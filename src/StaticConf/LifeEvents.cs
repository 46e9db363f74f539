namespace StaticConf
{
	/// <summary>
	/// Ids of the life-event extractors and the menu pages on which events may start.
	/// </summary>
	public static class LifeEvents
	{
		/// <summary>
		/// Extractors are registered and looked up by these ids; each must be distinct.
		/// </summary>
		public static class ExtractorId
		{
			public const int Story = 1;
			public const int Tutorial = 2;
			public const int Mandatory = 3;
			public const int EndCompetition = 4;
			public const int EndMatch = 5;
			public const int ActionTutorial = 6;
			public const int Repository = 7;
			public const int Rand = 8;
			public const int Random_Fans = 9;
			public const int Random_Team = 10;
			public const int Random_News = 11;
			public const int Conclusive = 12;
			public const int PluginTutorial = 13;
			public const int TrainingTutorial = 14;
			public const int MenuTutorial = 15;
			public const int CommentaryTutorial = 16;
		}

		/// <summary>
		/// The career hub pages, by the hash of their content name (as MenuContentInfo.menuContent
		/// holds it).
		/// </summary>
		public static readonly int[] ENABLED_MENU_CONTENTS = new int[] {
			"PageContinueMenuHomeContent".GetHashCode(),
			"PageContinueMenuStadiumContent".GetHashCode(),
			"PageContinueMenuContractContent".GetHashCode(),
			"PageCareerContent".GetHashCode(),
			"PageDayRecapContent".GetHashCode()
		};

		/// <summary>
		/// Extraction results under the names some callers use; both mean LifeEventsError.Available.
		/// </summary>
		public static class ExtractorReturnValue
		{
			public const global::LifeEvents.LifeEventsError Ok = global::LifeEvents.LifeEventsError.Available;
		}

		public static class LifeEventsManager
		{
			public static class Status
			{
				public const global::LifeEvents.LifeEventsError Success = global::LifeEvents.LifeEventsError.Available;
			}
		}

		/// <summary>
		/// Life-events cache keys set by the bet and match-fix events.
		/// </summary>
		public static class CacheKeys
		{
			public static class Gambling
			{
				public static readonly string[] AllKeys = new string[] { "generic_gamble", "EventMatchBet", "EventMatchCheat" };
			}
		}

		/// <summary>
		/// The local flags that events create in PlayerPrefs once shown.
		/// </summary>
		public static class PlayerPref
		{
			public static readonly string[] AllKeys = new string[] {
				"tutorial_arrow", "tutorial_ball", "tutorial_calendar_ui", "tutorial_commentary_ui", "tutorial_dribbling",
				"tutorial_dribbling_shoot", "tutorial_energy", "tutorial_first_match", "tutorial_first_match_result",
				"tutorial_injuried", "tutorial_last_chance", "tutorial_long_pass", "tutorial_negotiation", "tutorial_pass",
				"tutorial_pre_match_ui", "tutorial_relations_page", "tutorial_tackle", "tutorial_trainings_page_ui",
				"tutorial_welcome", "tutorial_wind"
			};

			public static void Clear()
			{
				for (int i = 0; i < AllKeys.Length; ++i)
					UnityEngine.PlayerPrefs.DeleteKey(AllKeys[i]);
			}
		}

		/// <summary>
		/// Storyline progress is kept in PlayerPrefs under the storyline's name.
		/// </summary>
		public static class Storylines
		{
			public static readonly string[] AllKeys = new string[] { "storyline_tutorial_intro", "storyline_tutorial_street" };

			public static void Clear()
			{
				for (int i = 0; i < AllKeys.Length; ++i)
					UnityEngine.PlayerPrefs.DeleteKey(AllKeys[i]);
			}
		}
	}
}

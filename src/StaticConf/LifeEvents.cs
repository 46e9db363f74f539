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
	}
}

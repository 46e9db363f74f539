using FootballManagement;

namespace StaticConf
{
	/// <summary>
	/// Fixed ids and tunings of the career simulation. Data records are looked up by the hash of
	/// their string id (CountryData, CompetitionData, TeamData and PlayerItemData all hash their
	/// "id"), so every id here is the hash of the id the data files give.
	/// </summary>
	public static class Management
	{
		public static class Player
		{
			/// <summary>Power, control, technique, endurance and vision.</summary>
			public const int numFootballSkills = 5;
			/// <summary>The xp of level 50 (PlayerStatsUtils.XpByLevel(50)).</summary>
			public const int MaxXp = 61250;
			public const float PrestigeMultiplierWhenComparingWithInterestedLeagues = 1.2f;
			public const float PrestigeMultiplierWhenComapringWithNationalToJoin = 1.5f;
		}

		public static class Training
		{
			/// <summary>Appended to a skill name to name its training schema.</summary>
			public const string TrainingSchemaExtension = "_training";
			public const string BonusStageSchema = "bonusStage";
		}

		/// <summary>
		/// Countries, by the hash of their three-letter id.
		/// </summary>
		public static class CountryId
		{
			public static readonly int Italy = "ITA".GetHashCode();
			public static readonly int Liechtenstein = "LIE".GetHashCode();
			public static readonly int Switzerland = "SUI".GetHashCode();
			public static readonly int Mexico = "MEX".GetHashCode();
			public static readonly int Jordan = "JOR".GetHashCode();
			public static readonly int Kuwait = "KUW".GetHashCode();
			public static readonly int Iraq = "IRQ".GetHashCode();
			public static readonly int Syria = "SYR".GetHashCode();
			public static readonly int Oman = "OMA".GetHashCode();
			public static readonly int Bahrain = "BRN".GetHashCode();
			public static readonly int Lebanon = "LBN".GetHashCode();
			public static readonly int Tajikistan = "TJK".GetHashCode();
			public static readonly int Palestine = "PSE".GetHashCode();
			public static readonly int Kyrgyzstan = "KGZ".GetHashCode();
			public static readonly int Yemen = "YEM".GetHashCode();
			public static readonly int Vietnam = "VIE".GetHashCode();
			public static readonly int HongKong = "HKG".GetHashCode();
			public static readonly int Indonesia = "IDN".GetHashCode();
			public static readonly int Singapore = "SGP".GetHashCode();
			public static readonly int Malaysia = "MAS".GetHashCode();
			public static readonly int India = "IND".GetHashCode();
			public static readonly int Maldives = "MDV".GetHashCode();
			public static readonly int Myanmar = "MYA".GetHashCode();
		}

		/// <summary>
		/// Confederation keys. Cups key by the hash of their confederation's name; friendlies have
		/// their own key.
		/// </summary>
		public static class ConfederationIds
		{
			public static readonly int Friendly = "Friendly".GetHashCode();
		}

		/// <summary>
		/// Leagues, by the hash of their competition id (a country's first division is the country
		/// id followed by "A").
		/// </summary>
		public static class LeagueIds
		{
			public static readonly int Street = "Street".GetHashCode();
			public static readonly int Favelas = "Favelas".GetHashCode();
			public static readonly int LiechtensteinA = "LIEA".GetHashCode();
		}

		public static class CompetitionsIds
		{
			public const string FriendlyKnockoutFullId = "FriendlyKnockout";
			public const string ChallengeKnockoutFullId = "ChallengeKnockout";
			public const string OnlineFriendlyKnockoutFullId = "OnlineFriendlyKnockout";
			public static readonly int FriendlyKnockout = FriendlyKnockoutFullId.GetHashCode();
			public static readonly int ChallengeKnockout = ChallengeKnockoutFullId.GetHashCode();
			public static readonly int OnlineFriendlyKnockout = OnlineFriendlyKnockoutFullId.GetHashCode();
			public static readonly int TORMETROWorldCup = "TORMETROWorldCup".GetHashCode();
			public static readonly int UEFAEuroQualification = "UEFAEuroQualification".GetHashCode();
		}

		/// <summary>
		/// Team files. A country's teams are in the file named by the country id; the special teams
		/// have files of their own.
		/// </summary>
		public static class TeamsAssetsIds
		{
			public const string NationalsFullId = "Nationals";
			public const string StreetFullId = "StreetTeams";
			public const string TrainingFullId = "TrainingTeams";
			public static readonly int Nationals = NationalsFullId.GetHashCode();
			public static readonly int Street = StreetFullId.GetHashCode();
			public static readonly int Training = TrainingFullId.GetHashCode();
			public static readonly int Liechtenstein = CountryId.Liechtenstein;
			public static readonly int Switzerland = CountryId.Switzerland;
		}

		/// <summary>
		/// Player files of the players that no league holds.
		/// </summary>
		public static class PlayersAssetsIds
		{
			public const string NationalsFullId = "NationalsPlayers";
			public const string InNoTeamFullId = "InNoTeamPlayers";
			public const string SpecialTeamsFullId = "SpecialTeamsPlayers";
			public static readonly int Nationals = NationalsFullId.GetHashCode();
			public static readonly int InNoTeam = InNoTeamFullId.GetHashCode();
			public static readonly int SpecialTeams = SpecialTeamsFullId.GetHashCode();
		}

		/// <summary>
		/// Special teams: a team's id is the hash of its "id" and its teams file.
		/// </summary>
		public static class Team
		{
			public static readonly TeamId TutorialPlayerTeamId = new TeamId("TutorialPlayerTeam".GetHashCode(), TeamsAssetsIds.Training);
			public static readonly TeamId TutorialCpuTeamId = new TeamId("TutorialCpuTeam".GetHashCode(), TeamsAssetsIds.Training);
			public static readonly TeamId TrainingTeamId = new TeamId("TrainingTeam".GetHashCode(), TeamsAssetsIds.Training);
			public static readonly TeamId ChallengeTeamId = new TeamId("ChallengeTeam".GetHashCode(), TeamsAssetsIds.Training);
			public static readonly TeamId MainPlayerOnlineTeam = new TeamId("MainPlayerOnlineTeam".GetHashCode(), TeamsAssetsIds.Training);
			public static readonly TeamId AdversaryOnlineTeam = new TeamId("AdversaryOnlineTeam".GetHashCode(), TeamsAssetsIds.Training);
			public static readonly TeamId FavelasStartingTeam = new TeamId("FavelasStartingTeam".GetHashCode(), TeamsAssetsIds.Street);
		}

		/// <summary>
		/// Clubs that hold the cups before the first simulated edition.
		/// </summary>
		public static class CompetitionInitialTitleHolders
		{
			public static readonly TeamId ChampionsLeague = new TeamId("ITA_1".GetHashCode(), CountryId.Italy);
			public static readonly TeamId CopaLibertadores = new TeamId("MEX_1".GetHashCode(), CountryId.Mexico);
		}

		public static class PlayerItemsIds
		{
			public static readonly int Rain = "Rain".GetHashCode();
			public static readonly int InfiniteCredits = "InfiniteCredits".GetHashCode();
			public static readonly int Supercar = "Supercar".GetHashCode();
		}
	}
}

/*
 * Achievement identifier keys held as compile-time string constants. Each value is ACHIEVEMENT_ID_
 * followed by the constant's own name, so a key can be checked against its member at a glance, and
 * a new entry should follow the same pattern.
 */
namespace AchievementsConst
{
    /// <summary>
    /// Because these are const, their text is copied into every caller when it compiles. Changing a
    /// value means callers must be rebuilt. The string itself is the identity, so renaming a member
    /// while keeping its value still matches existing data.
    /// </summary>
    public static class ID
    {
        /// <summary>
        /// Purchase keys: five single-item buys, followed by three BuyAll keys that cover whole
        /// groups.
        /// </summary>
        public const string BuyBottle = "ACHIEVEMENT_ID_BuyBottle";
        public const string BuyShoes = "ACHIEVEMENT_ID_BuyShoes";
        public const string BuyAccessory = "ACHIEVEMENT_ID_BuyAccessory";
        public const string BuyVehicle = "ACHIEVEMENT_ID_BuyVehicle";
        public const string BuyHouse = "ACHIEVEMENT_ID_BuyHouse";
        public const string BuyAllLuxuryGoods = "ACHIEVEMENT_ID_BuyAllLuxuryGoods";
        public const string BuyAllVehicles = "ACHIEVEMENT_ID_BuyAllVehicles";
        public const string BuyAllHouses = "ACHIEVEMENT_ID_BuyAllHouses";
        /// <summary>
        /// Per-skill maximum keys for five skills, with MaxAllSkills as the combined key.
        /// </summary>
        public const string MaxVision = "ACHIEVEMENT_ID_MaxVision";
        public const string MaxPower = "ACHIEVEMENT_ID_MaxPower";
        public const string MaxEndurance = "ACHIEVEMENT_ID_MaxEndurance";
        public const string MaxTechnique = "ACHIEVEMENT_ID_MaxTechnique";
        public const string MaxControl = "ACHIEVEMENT_ID_MaxControl";
        public const string MaxAllSkills = "ACHIEVEMENT_ID_MaxAllSkills";
        /// <summary>
        /// Training keys for the same five skills. Their text must stay exactly as written, since
        /// the value is the identity that is matched.
        /// </summary>
        public const string CompleteTrainigVision = "ACHIEVEMENT_ID_CompleteTrainigVision";
        public const string CompleteTrainigPower = "ACHIEVEMENT_ID_CompleteTrainigPower";
        public const string CompleteTrainigEndurance = "ACHIEVEMENT_ID_CompleteTrainigEndurance";
        public const string CompleteTrainigTechnique = "ACHIEVEMENT_ID_CompleteTrainigTechnique";
        public const string CompleteTrainigControl = "ACHIEVEMENT_ID_CompleteTrainigControl";
        /// <summary>
        /// Feat keys come in Obtain and Complete pairs for Focus, PowerShot and BananaShot, with
        /// CompleteAllFeats closing the group.
        /// </summary>
        public const string ObtainFocus = "ACHIEVEMENT_ID_ObtainFocus";
        public const string ObtainPowerShot = "ACHIEVEMENT_ID_ObtainPowerShot";
        public const string ObtainBananaShot = "ACHIEVEMENT_ID_ObtainBananaShot";
        public const string CompleteFocus = "ACHIEVEMENT_ID_CompleteFocus";
        public const string CompletePowerShot = "ACHIEVEMENT_ID_CompletePowerShot";
        public const string CompleteBananaShot = "ACHIEVEMENT_ID_CompleteBananaShot";
        public const string CompleteAllFeats = "ACHIEVEMENT_ID_CompleteAllFeats";
        /// <summary>
        /// Two contract keys, one general and one tied to a sponsor.
        /// </summary>
        public const string SignFirstContract = "ACHIEVEMENT_ID_SignFirstContract";
        public const string SignContractWithSponsor = "ACHIEVEMENT_ID_SignContractWithSponsor";
        /// <summary>
        /// Man of the match keys: the plain key, then thresholds carried in the names, 10, 25 and
        /// 50.
        /// </summary>
        public const string WinManOfTheMatch = "ACHIEVEMENT_ID_WinManOfTheMatch";
        public const string WinManOfTheMatch10 = "ACHIEVEMENT_ID_WinManOfTheMatch10";
        public const string WinManOfTheMatch25 = "ACHIEVEMENT_ID_WinManOfTheMatch25";
        public const string WinManOfTheMatch50 = "ACHIEVEMENT_ID_WinManOfTheMatch50";
        /// <summary>
        /// Four relationship keys: coach, sponsor, team and fans.
        /// </summary>
        public const string CoachRelationship = "ACHIEVEMENT_ID_CoachRelationship";
        public const string SponsorRelationship = "ACHIEVEMENT_ID_SponsorRelationship";
        public const string TeamRelationship = "ACHIEVEMENT_ID_TeamRelationship";
        public const string FansRelationship = "ACHIEVEMENT_ID_FansRelationship";
        /// <summary>
        /// Money keys with the amounts in their names: 10K, 100K, 1M and 10M.
        /// </summary>
        public const string EarnMoney10K = "ACHIEVEMENT_ID_EarnMoney10K";
        public const string EarnMoney100K = "ACHIEVEMENT_ID_EarnMoney100K";
        public const string EarnMoney1M = "ACHIEVEMENT_ID_EarnMoney1M";
        public const string EarnMoney10M = "ACHIEVEMENT_ID_EarnMoney10M";
        /// <summary>
        /// Hire keys, and below them max-level keys, for the same three staff roles.
        /// </summary>
        public const string HiresMentor = "ACHIEVEMENT_ID_HiresMentor";
        public const string HiresCoach = "ACHIEVEMENT_ID_HiresCoach";
        public const string HiresTrainer = "ACHIEVEMENT_ID_HiresTrainer";
        public const string MentorMaxLevel = "ACHIEVEMENT_ID_MentorMaxLevel";
        public const string CoachMaxLevel = "ACHIEVEMENT_ID_CoachMaxLevel";
        public const string TrainerMaxLevel = "ACHIEVEMENT_ID_TrainerMaxLevel";
        /// <summary>
        /// Per-match count keys: passes at 5 and 10, assists at 1 and 3. Goal keys follow, numbered
        /// 1 to 3.
        /// </summary>
        public const string PerformsPassInMatch5 = "ACHIEVEMENT_ID_PerformsPassInMatch5";
        public const string PerformsPassInMatch10 = "ACHIEVEMENT_ID_PerformsPassInMatch10";
        public const string PerformsAssistInMatch1 = "ACHIEVEMENT_ID_PerformsAssistInMatch1";
        public const string PerformsAssistInMatch3 = "ACHIEVEMENT_ID_PerformsAssistInMatch3";
        public const string ScoresGoal1 = "ACHIEVEMENT_ID_ScoresGoal1";
        public const string ScoresGoal2 = "ACHIEVEMENT_ID_ScoresGoal2";
        public const string ScoresGoal3 = "ACHIEVEMENT_ID_ScoresGoal3";
        /// <summary>
        /// Win keys for a championship match, match cup, tournament cup, league and lower league.
        /// </summary>
        public const string WinChampionshipMatch = "ACHIEVEMENT_ID_WinChampionshipMatch";
        public const string WinMatchCup = "ACHIEVEMENT_ID_WinMatchCup";
        public const string WinTournamentCup = "ACHIEVEMENT_ID_WinTournamentCup";
        public const string WinLeague = "ACHIEVEMENT_ID_WinLeague";
        public const string WinLowerLeague = "ACHIEVEMENT_ID_WinLowerLeague";
        public const string WinMatchWithDifferentGoalBy5 = "ACHIEVEMENT_ID_WinMatchWithDifferentGoalBy5";
        /// <summary>
        /// Season totals: 20 goals, 200 passes, 20 assists and 20 man of the match awards.
        /// </summary>
        public const string Scores20GoalInSeason = "ACHIEVEMENT_ID_Scores20GoalInSeason";
        public const string Perform200PassInClubInSeason = "ACHIEVEMENT_ID_Perform200PassInClubInSeason";
        public const string Perform20AssistInClubInSeason = "ACHIEVEMENT_ID_Perform20AssistInClubInSeason";
        public const string Win20ManOfTheMatchInSeason = "ACHIEVEMENT_ID_Win20ManOfTheMatchInSeason";
        /// <summary>
        /// Career goal keys for 50 and 100 goals.
        /// </summary>
        public const string Scores50GoalsInCareer = "ACHIEVEMENT_ID_Scores50GoalsInCareer";
        public const string Scores100GoalsInCareer = "ACHIEVEMENT_ID_Scores100GoalsInCareer";
        /// <summary>
        /// Two club move keys; the second carries SeriesB in its name.
        /// </summary>
        public const string MoveToNewClub = "ACHIEVEMENT_ID_MoveToNewClub";
        public const string MoveToNewClubSeriesB = "ACHIEVEMENT_ID_MoveToNewClubSeriesB";
        /// <summary>
        /// Single keys for average rating, ten seasons and playing in the national side.
        /// </summary>
        public const string GainAverageRatingGreaterThan8 = "ACHIEVEMENT_ID_GainAverageRatingGreaterThan8";
        public const string Complete10Seasons = "ACHIEVEMENT_ID_Complete10Seasons";
        /// <summary>
        /// International keys, then continental keys, each with goal and triple variants.
        /// </summary>
        public const string PlayInNational = "ACHIEVEMENT_ID_PlayInNational";
        public const string ScoreInternationalGoal = "ACHIEVEMENT_ID_ScoreInternationalGoal";
        public const string ScoreInternationalTriple = "ACHIEVEMENT_ID_ScoreInternationalTriple";
        public const string WinInternationalMatch = "ACHIEVEMENT_ID_WinInternationalMatch";
        public const string WinInternationalCup = "ACHIEVEMENT_ID_WinInternationalCup";
        public const string Score50InternationalGoals = "ACHIEVEMENT_ID_Score50InternationalGoals";
        public const string Score100InternationalGoals = "ACHIEVEMENT_ID_Score100InternationalGoals";
        public const string PlayContinentalMatch = "ACHIEVEMENT_ID_PlayContinentalMatch";
        public const string ScoreContinentalGoal = "ACHIEVEMENT_ID_ScoreContinentalGoal";
        public const string ScoreContinentalTriple = "ACHIEVEMENT_ID_ScoreContinentalTriple";
        public const string WinContinentalCup = "ACHIEVEMENT_ID_WinContinentalCup";
        public const string WinWorldCup = "ACHIEVEMENT_ID_WinWorldCup";
        public const string FansIdolAndPlay100MatchesInSameClub = "ACHIEVEMENT_ID_FansIdolAndPlay100MatchesInSameClub";
        public const string WinPlayerOfTheYear = "ACHIEVEMENT_ID_WinPlayerOfTheYear";
        /// <summary>
        /// Const members carry no order, so new keys can be added at any position without affecting
        /// the existing ones.
        /// </summary>
        public const string WinFavelas = "ACHIEVEMENT_ID_WinFavelas";
        public const string WinStreet = "ACHIEVEMENT_ID_WinStreet";
    }
}

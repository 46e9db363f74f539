/*
 * Enumerations describing competitions: types, phases, legs, outcomes, status and scheduling
 * instructions. Seven of them start at 1, leaving zero unnamed, so an uninitialised field matches
 * no member. CompPhaseSchedInstrSelectionType, CompetitionPhaseLegs,
 * CompetitionSchedulingInstructionType and CompetitionStatus count from zero instead.
 */
namespace FootballManagement
{
    public enum CompPhaseSchedInstrSelectionType
    {
        PlayIn,
        Won,
        Lost,
        Ranked,
        ThisYearWonTopLeagueInContryWithUEFARank,
        InConfederation,
        InLists
    }

    /// <summary>
    /// Leg values equal the leg ordinal: First casts to 1, Second to 2.
    /// </summary>
    public enum CompetitionLeg
    {
        First = 1,
        Second = 2
    }

    public enum CompetitionMacroType
    {
        Friendly = 1,
        League = 2,
        LeaguePlayoffOrPlayout = 3,
        ClubsCup = 4,
        NationsCup = 5
    }

    /// <summary>
    /// Unlike CompetitionLeg, these count from zero: One is 0 and Two is 1, so a cast gives one
    /// less than the leg count.
    /// </summary>
    public enum CompetitionPhaseLegs
    {
        One,
        Two
    }

    public enum CompetitionPhaseOutcome
    {
        Normal = 1,
        Final = 2,
        Playoff = 3,
        Playout = 4
    }

    public enum CompetitionPhaseOutcomeTeamsGroup
    {
        Winners = 1,
        PotentialWinners = 2,
        PotentialLoosers = 3,
        Loosers = 4,
        DeepLoosers = 5
    }

    public enum CompetitionPhaseType
    {
        DirectMatches = 1,
        RoundRobin = 2
    }

    public enum CompetitionSchedulingInstructionType
    {
        Move,
        Remove,
        Intersect,
        Sort,
        Limit,
        Shuffle
    }

    /// <summary>
    /// Default is zero and distinct from Uninitialized, which is 1.
    /// </summary>
    public enum CompetitionStatus
    {
        Default,
        Uninitialized,
        Running,
        Completed
    }

    public enum CompetitionSubType
    {
        Final = 1,
        Qualification = 2,
        QualificationPlayoff = 3,
        Playoff = 4,
        Playout = 5
    }

    /// <summary>
    /// Values 1 to 13 are explicit, so stored numbers stay stable if members are reordered.
    /// </summary>
    public enum CompetitionType
    {
        Friendly = 1,
        StreetLeague = 2,
        FeederLeague = 3,
        League = 4,
        NationalClubsCup = 5,
        ContinentalClubsCup = 6,
        GlobalClubsCup = 7,
        ContinentalNationsCup = 8,
        ContinentalNationsUnderCup = 9,
        GlobalNationsCup = 10,
        GlobalNationsUnderCup = 11,
        LeaguePlayoff = 12,
        LeaguePlayout = 13
    }
}

// global
public enum CompetitionType {
Friendly, StreetLeague, FeederLeague, League, NationalClubsCup, ContinentalClubsCup, GlobalClubsCup,
ContinentalNationsCup, ContinentalNationsUnderCup, GlobalNationsCup, GlobalNationsUnderCup,
LeaguePlayoff, LeaguePlayout,
};

public enum CompetitionSubType {
None, Qualification, QualificationPlayoff,
};

public enum CompetitionMacroType {
/// <summary>
/// Only the League and LeaguePlayoffOrPlayout macro types move promoted and relegated teams into
/// next year's leagues when an instance completes.
/// </summary>
Friendly, League, LeaguePlayoffOrPlayout, ClubsCup, NationsCup,
};

public enum FootballConfederation {
Local, National, UEFA, CONMEBOL, CONCACAF, AFC, CAF, OFC, //Continental
};

// other enums
public enum SameCompetitionOutcome {
None, Promotion, Qualification, PossiblePromotion, PossibleQualification, DirectPromotion, PlayoffPromotion,
Relegation, PossibleRelegation, DirectRelegation, PlayoutRelegation
}

public enum CompetitionPhaseOutcome {
     DestroyAfter, Final, Playoff, Playout
}

public enum CompetitionPhaseType {
    /// <summary>
    /// When the competition ranking is built, RoundRobin phases add teams by group rank, while
    /// other phase types add their winners and then their losers.
    /// </summary>
    DoubleElimination, RoundRobin
}

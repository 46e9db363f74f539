/*
 * Promotion, qualification or relegation outcome, confirmed or possible; None is 0 and therefore
 * the default.
 */
namespace FootballManagement
{
    public enum SameCompetitionOutcome
    {
        None = 0,
        Promotion = 1,
        Qualification = 2,
        Relegation = 3,
        PossiblePromotion = 4,
        PossibleRelegation = 5,
        PossibleQualification = 6
    }
}

/*
 * Detailed team categories; Street is 0 and the default.
 */
namespace FootballManagement
{
    public enum TeamType
    {
        Street = 0,
        Club,
        FeederClub,
        NationalUnder,
        National,
        Training,
        Tutorial
    }
}

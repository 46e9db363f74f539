/*
 * Rules for choosing the home side, numbered 1 to 3.
 */
using FootballManagement;

namespace FootballManagement
{
    public enum MatchHomeRule
    {
        JustAddedTeam = 1, 
        ExistingTeam = 2,
        RandomTeam = 3
    }
}

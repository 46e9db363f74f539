/*
 * Zero-based end-condition choices for a match result; AnyResult is the default.
 */
using FootballManagement;

namespace FootballManagement
{
    public enum MatchResultEndCondition
    {
        AnyResult, 
        DifferentGoals, 
        DontFirstLegMirrorGoals
    }
}

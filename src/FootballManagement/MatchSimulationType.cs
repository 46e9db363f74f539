/*
 * Full or quick simulation, with values 1 and 2.
 */
using FootballManagement;

namespace FootballManagement
{
    public enum MatchSimulationType 
    { 
        Complete = 1, 
        Quick = 2 
    }
}

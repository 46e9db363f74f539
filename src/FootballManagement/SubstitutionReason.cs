/*
 * Reason for substituting a player; Unknown is 0 and also the default.
 */
using UnityEngine;

namespace FootballManagement
{
    public enum SubstitutionReason
    {
        Unknown = 0,
        Injury = 1,
        LowEnergy = 2,
        BadCoachRelation = 3,
        PlayerAskedForIt = 4,
    }
}

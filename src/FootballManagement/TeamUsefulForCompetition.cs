/*
 * Tri-state answer for a team's participation in a competition instance, plus two team selection
 * modes.
 */
using UnityEngine;

namespace FootballManagement
{
    public enum TeamWilPlayInCompetitionInstance
    {
        DontKnow = 0,
        Yes,
        No
    }

    public enum TeamsSelectionMode
    {
        SelectAndLeaveCopyInSource = 1,
        SelectAndRemoveFromSource
    }
}

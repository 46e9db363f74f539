/*
 * Match outcome from one team's side; Won is 0, so an unset value reads as a win.
 */
using UnityEngine;

namespace FootballManagement
{
    public enum TeamMatchResult
    {
        Won = 0,
        Lost,
        Draw
    }
}

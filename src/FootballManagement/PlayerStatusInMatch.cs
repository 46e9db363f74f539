/*
 * A player's state during a match, from benched at start to expelled; numbered from 1.
 */
using UnityEngine;

namespace FootballManagement
{
    public enum PlayerStatusInMatch
    {
        BenchedFromStart = 1,
        Playing,
        Expelled,
        BenchedForSubstitution
    }
}

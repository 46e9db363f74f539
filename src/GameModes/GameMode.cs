/*
 * Lists playable game modes and groups them as Local or Online; both enums start at 0.
 */
using UnityEngine;

namespace GameModes
{
    public enum GameMode
    {
        SingleplayerMatch,
        ChallengeTraining,
        EnhancedTraining,
        Tutorial,
        MultiplayerTrain,
        MultiplayerMatch,
    }

    public enum GameModeGroup
    {
        Local,
        Online,
    }
}

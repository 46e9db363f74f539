/*
 * Game and match command identifiers, numbered implicitly from GameBegin at zero, so reordering
 * members changes their values.
 */
using UnityEngine;

public enum CommandID
{
    GameBegin,
    GameInit,
    GameStart,
    PauseMatch,
    ContinueMatch,
    StopMatch,
    RestartMatch,
    RestartTrain,
    QuitMatch,
    SetTiming,
    SkipMatch,
    SetPacing,
    ActivatePlayer,
    DeactivatePlayer,
    RewardShowPlayer
}

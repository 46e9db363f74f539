/*
 * Flag set of player actions. Each member is a distinct power of two, so values combine with
 * bitwise OR and are tested with AND.
 */
using UnityEngine;
using System;

/// <summary>
/// With Flags, ToString on Header | Kick gives "Header, Kick".
/// </summary>
[Flags]
public enum ActionType
{
    Header              = 0x00001,
    Kick                = 0x00002,
    RepelKeeper         = 0x00004,
    Miss                = 0x00008,
    KeeperTry           = 0x00010,
    Run                 = 0x00020,
    StopBall            = 0x00040,
    Ignore              = 0x00080,
    DeflectionAir       = 0x00100,
    RepelKick           = 0x00200,
    RepelHeader         = 0x00400,
    Dodge               = 0x00800,
    HeaderPass          = 0x01000,
    OneTouch            = 0x02000,
}

/*
 * Match event kinds, each a distinct bit from 0x1 to 0x400000. Events can be masked together even
 * though the enum lacks the Flags attribute.
 */
using UnityEngine;

public enum GameEvent {
    /// <summary>
    /// Unknown is zero, so it is the default, and an AND test against any mask always yields zero
    /// for it.
    /// </summary>
    Unknown                 = 0x0,
    Interrupt               = 0x1,
    Timeout                 = 0x2,
    Receive                 = 0x4,
    ReceiveStop	            = 0x8,
    Intercept               = 0x10,
    InterceptStop           = 0x20,
    Save                    = 0x40,
    Block                   = 0x80,
    Corner                  = 0x100,
    OffSide                 = 0x200,
    OutOfPlay               = 0x400,
    Foul                    = 0x800,
    Goal                    = 0x1000,
    Assist                  = 0x2000,
    Dribbling               = 0x4000,
    Tackle                  = 0x8000,
    Kick                    = 0x10000,
    YellowCard              = 0x20000,
    RedCard                 = 0x40000,
    Injury                  = 0x80000,
    Hit                     = 0x100000,
    Success                 = 0x200000,
    Failure                 = 0x400000,
}

/*
 * Carries the parameters of a football game event: which kind of goal-frame entity was involved
 * and whether a human or CPU player caused it. Static helpers turn the player type into a short
 * label.
 */
using UnityEngine;

using StaticConf;


public class BaseFootballGameEventsParam
{
    public enum EntityType
    {
        UNKNOWN   = 0,
        GOAL_POST = 1,
        CROSSBAR  = 2
    }

    public const int TYPE_DEFAULT = 0;
    public const int TYPE_CPU     = 1;
    public const int TYPE_HUMAN   = 2;

    public EntityType entityType;
    public int playerType;

    public BaseFootballGameEventsParam ()
    {
    }

    public static string GetPlayerTypeDesc(int type)
    {
        // Only 2 and 1 have labels, so TYPE_DEFAULT (0) and any other value read as unknown; the
        // overload below returns none for a null param.
        return (type == TYPE_HUMAN) ? "human" :
               (type == TYPE_CPU) ? "cpu" : "unknown";
    }

    public static string GetPlayerTypeDesc(BaseFootballGameEventsParam param)
    {
        return (param != null) ? GetPlayerTypeDesc(param.playerType) : "none";
    }

    public override string ToString ()
    {
        return string.Format ("[BaseFootballGameEventsParam] playerType: {0}", GetPlayerTypeDesc(playerType));
    }
}

/*
 * Base for timer handlers; its three methods match Action<GameTimerConfig.Info>, so they can be
 * passed as GameTimerConfig callbacks.
 */
using GameLogic;
using UnityEngine;

public abstract class GameTimedCommand
{

    public abstract void ExecuteTimeFinished(GameTimerConfig.Info info);
    public abstract void ExecuteLoadFinished(GameTimerConfig.Info info);
    public abstract void ExecuteUpdateSecond(GameTimerConfig.Info info);
    
}

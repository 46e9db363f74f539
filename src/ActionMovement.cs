public enum ActionMovement
{
    /// <summary>
    /// Only AUTOMATIC derives its velocity at run time. The others name fixed movement modes.
    /// </summary>
    AUTOMATIC,      //< Let the developer get the movement velocity measurement (calcule it using agent and delta time)
    RUN,            
    WALK,
    SLOWRUN,        //< Used by the intercept action that only move forward a little to intercept the ball
    SIDEKEEP,       //< Used to position the goalkeeper in the goal zone.
    STARTRUN        //< Used to start a run (set a speed greater than zero when finish the move)
}

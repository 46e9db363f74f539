namespace GameLogic
{
    /// <summary>
    /// GameTimerHUB ids of the challenge training timers. Both are the challenge timer that
    /// GameTimedComponentInitializer registers, the only one of the game's timers that a challenge runs.
    /// </summary>
    public static class TimerType
    {
        public const int GlobalCountdown = GameTimerComponentsInfo.ComponentsID.CHALLENGE;
        public const int TrainingCountUp = GameTimerComponentsInfo.ComponentsID.CHALLENGE;
    }
}

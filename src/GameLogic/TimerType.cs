namespace GameLogic
{
    /// <summary>
    /// GameTimerHUB ids of the challenge training timers, string hash codes like
    /// StaticConf.GameComponentsID (not stable values to store).
    /// </summary>
    public static class TimerType
    {
        public static readonly int GlobalCountdown = "GlobalCountdown".GetHashCode();
        public static readonly int TrainingCountUp = "TrainingCountUp".GetHashCode();
    }
}

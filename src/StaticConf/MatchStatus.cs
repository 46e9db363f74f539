namespace StaticConf
{
    /// <summary>
    /// Status of a simulated match (SimulatorMatchData.Status), in the order SoccerTimeDirector
    /// moves through them: warm_up, regular_time, regular_pause, regular_time again, then either
    /// final_time or the extra time (warm_up_regular_extra_time, extra_time, extended_pause,
    /// extra_time) and the penalties (warm_up_extended_extra_time, penalties) before final_time.
    /// They are constants, so switch statements can test them.
    /// </summary>
    public static class MatchStatus
    {
        public const int warm_up = 1;
        public const int regular_time = 2;
        public const int regular_pause = 3;
        public const int warm_up_regular_extra_time = 4;
        public const int extra_time = 5;
        public const int extended_pause = 6;
        public const int warm_up_extended_extra_time = 7;
        public const int penalties = 8;
        public const int final_time = 9;
    }
}

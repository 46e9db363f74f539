namespace StaticConf
{
    /// <summary>
    /// Status of a simulated match (SimulatorMatchData.Status), in the order SoccerTimeDirector
    /// moves through them: regular_time, regular_pause, regular_time again, then either
    /// final_time or the extra time (warm_up_regular_extra_time, extra_time, extended_pause,
    /// extra_time) and the penalties (warm_up_extended_extra_time, penalties) before final_time.
    /// warm_up is where a training starts. The values are those of MatchSimulator.Const.MatchStatus,
    /// which GameLoop and the score label test by number. They are constants, so switch statements
    /// can test them.
    /// </summary>
    public static class MatchStatus
    {
        public const int warm_up = MatchSimulator.Const.MatchStatus.Unknown;
        public const int regular_time = MatchSimulator.Const.MatchStatus.RegularTime;
        public const int regular_pause = MatchSimulator.Const.MatchStatus.HalfRegularTime;
        public const int warm_up_regular_extra_time = MatchSimulator.Const.MatchStatus.FullRegularTime;
        public const int extra_time = MatchSimulator.Const.MatchStatus.OverTime;
        public const int extended_pause = MatchSimulator.Const.MatchStatus.HalfOverTime;
        public const int warm_up_extended_extra_time = MatchSimulator.Const.MatchStatus.FullOverTime;
        public const int penalties = MatchSimulator.Const.MatchStatus.Penalties;
        public const int final_time = MatchSimulator.Const.MatchStatus.MatchEnded;
    }
}

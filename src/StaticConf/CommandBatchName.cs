/*
 * String names for game command batches; each constant ending in Batch has a value without that
 * suffix, so CornerKickBatch is "CornerKick".
 */
namespace StaticConf {
    public static class CommandBatchName {
        // Game Commands
        public const string LoadGameBatch = "LoadGame";
        public const string CleanupBatch = "Cleanup";
        public const string CornerKickBatch = "CornerKick";
        public const string FreeKickBatch = "FreeKick";
        public const string GoalBatch = "Goal";
        public const string OutOfGameBatch = "OutOfGame";
        public const string SimulationBegin = "SimulationBegin";
        public const string SimulationRun = "SimulationRun";
        public const string SimulationEnd = "SimulationEnd";
        public const string LoadSchema = "LoadSchema";
        /// <summary>
        /// "Noop" is also the value of CommandsNames.Noop and CommandsParamNames.Noop, so the
        /// string alone cannot tell which of these sets it came from.
        /// </summary>
        public const string NOOP = "Noop";
    }
}

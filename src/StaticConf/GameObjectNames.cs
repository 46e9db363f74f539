namespace StaticConf {
    /// <summary>
    /// This file holds the hardcoded names for all the GameObjects created from code. This is less maintenable than Tags, but the application of Tags to these objects has a run-time cost. So a
    /// compromise is taken, as most of this objects are created once n a while but encapsulated in Utils tasks, having a single definition of its names makes a bit less uncomfortable.
    /// </summary>
    public static class GameObjectNames {
        /// <summary>
        /// Objects are found by these exact names, so renaming the created object without changing
        /// the constant breaks the lookup.
        /// </summary>
        public const string ManagementScheduler = "ManagementScheduler";
        public const string GameTimer = "GameTimer";
        public const string GameClock = "GameClock";
    }
}

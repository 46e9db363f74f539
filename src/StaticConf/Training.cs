/*
 * Holds training configuration: hashed ids for the setups, limits for extra kicks and levels, a
 * version number with its key name, and the schema names for each training and its Feat variant.
 */
namespace StaticConf {
    public static class Training
    {
        public const string PrizeManagerPrefab = "TrainingPrizes/TrainingPrizesManager";

        public static class SetupsNames
        {
            /// <summary>
            /// The ids are string hashes, only comparable within one run. Crossboard hashes the
            /// string "CrossbarTrainingSetup".
            /// </summary>
            public static readonly int Dummy = "DummyTrainingSetup".GetHashCode();
            public static readonly int Standard = "StandardTrainingSetup".GetHashCode();
            public static readonly int Basket = "BasketTrainingSetup".GetHashCode();
            public static readonly int Power = "PowerTrainingSetup".GetHashCode();
            public static readonly int Control = "ControlTrainingSetup".GetHashCode();
            public static readonly int Crossboard = "CrossbarTrainingSetup".GetHashCode();
        }

        public static class Info
        {
            /// <summary>
            /// Extra kicks range from 0 to 3. With 40 levels and 10 levels per page, the levels
            /// fill 4 pages.
            /// </summary>
            public const int minExtraKicks = 0;
            public const int maxExtraKicks = 3;
            public const int maxLevelsEachPage = 10;
            public const int maxLevels = 40;
            public const int maxFeatLevels = 5;
            /// <summary>
            /// A float version number paired with the name of the key it is stored under.
            /// </summary>
            public const float trainingVersion = 1.9f;
            public const string trainingVersionKey = "TrainingVersion";
        }

        public static class SchemaNames
        {
            public const string Endurance = "endurance_training";
            public const string Vision = "vision_training";
            public const string Control = "control_training";
            public const string Power = "power_training";
            public const string Technique = "technique_training";
            /// <summary>
            /// Each Feat schema name inserts "Feat" before "_training" in the base name.
            /// </summary>
            public const string EnduranceFeat = "enduranceFeat_training";
            public const string VisionFeat = "visionFeat_training";
            public const string ControlFeat = "controlFeat_training";
            public const string PowerFeat = "powerFeat_training";
            public const string TechniqueFeat = "techniqueFeat_training";
        }
    }
}

/*
 * Fixed challenge settings: a count, a level cap of 5, two slash-separated prefab paths without
 * file extensions, and the challenge name strings.
 */
namespace StaticConf {
    public static class Challenge {
        public const int count = 1;
        public const int MaxLevels = 5;
        public const string PrizeManagerPrefab = "ChallengePrizes/ChallengePrizesManager";
        public const string SlotPrizeManagerPrefab = "SlotPrizes/SlotMachinePrizeManager";
        
        public static class Name {
            /// <summary>
            /// Undefined is the lowercase "undefined", while each other name's value matches its
            /// constant name exactly.
            /// </summary>
            public const string Undefined = "undefined";
            public const string TenPinChallenge  = "TenPinChallenge";
            public const string BasketChallenge  = "BasketChallenge";
            public const string CrossbarChallenge = "CrossbarChallenge";
        }
    }
}

/*
 * Keeps the current difficulty level, Normal until SetDifficulty is called, and maps a level to
 * the path suffix for its sub-schema.
 */
namespace StaticConf {
    public static class Difficulty
    {
        public const string difficultySubSchemaPathEasy = "/easy";
        public const string difficultySubSchemaPathNormal = "/normal";
        public const string difficultySubSchemaPathHard = "/hard";

        public enum DifficultyLevel
        {
            Easy = 0,
            Normal = 1,
            Hard = 2,
        }

        /// <summary>
        /// Shared static state: every reader sees the last value passed to SetDifficulty.
        /// </summary>
        private static DifficultyLevel currentLevel = DifficultyLevel.Normal;

        public static DifficultyLevel CurrentLevel { get { return currentLevel; } }

        public static string GetDifficultySubSchemaPathByLevel(DifficultyLevel level)
        {
            switch (level)
            {
                case DifficultyLevel.Easy:
                    return difficultySubSchemaPathEasy;
                case DifficultyLevel.Normal:
                    return difficultySubSchemaPathNormal;
                case DifficultyLevel.Hard:
                    return difficultySubSchemaPathHard;
                // Any value outside the three members, for example (DifficultyLevel)5, falls back
                // to "/normal".
                default:
                    return difficultySubSchemaPathNormal;
            }
        }

        public static void SetDifficulty(DifficultyLevel level)
        {
            currentLevel = level;
        }
    }
}

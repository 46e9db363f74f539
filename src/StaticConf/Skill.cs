/*
 * Skill totals and the string names of five base skills and their five feat forms.
 */
namespace StaticConf {
    public static class Skill {
        /// <summary>
        /// Counts the ten named skills, base and feat, without Undefined; specialCount matches the
        /// five feat names.
        /// </summary>
        public const int count = 10;
        public const int specialCount = 5;

        public static class Name {
            /// <summary>
            /// Values are lowerCamel strings, so mapping them to SkillType's upper-case members
            /// needs an explicit table.
            /// </summary>
            public const string Undefined = "undefined";
            public const string Endurance = "endurance";
            public const string Vision = "vision";
            public const string Control = "control";
            public const string Power = "power";
            public const string Technique = "technique";

            public const string EnduranceFeat = "enduranceFeat";
            public const string VisionFeat = "visionFeat";
            public const string ControlFeat = "controlFeat";
            public const string PowerFeat = "powerFeat";
            public const string TechniqueFeat = "techniqueFeat";
        }
    }
}

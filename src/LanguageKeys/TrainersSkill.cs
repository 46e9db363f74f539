/*
 * Trainer skill localization keys; FeatsKey points at a tutorial trainings title key.
 */
namespace LanguageKeys
{
    public static class TrainersSkill
    {
        public const string PrecisionKey    = "precision";
        public const string CardioKey		= "cardio";
        public const string FeatsKey		= "eventTutorialTrainingsFeatsTitle";
    }
}

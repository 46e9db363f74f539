/*
 * Menu localization keys for levels, ranking, call-up status, match results, resume and exit
 * prompts, stamps and trainer progress. Values mostly mirror their constant names, but casing
 * varies: some start lowercase, and NotPicked maps to notPicked, so lookups must use the exact
 * value.
 */
namespace LanguageKeys
{
    public static class MenuContent
    {
        public const string Level						= "Level";
        public const string UnlockLevel					= "UnlockLevel";
        public const string Ranking						= "Ranking";
        public const string UnlockRanking				= "UnlockRanking";
        public const string NotPicked					= "notPicked";
        public const string reserve						= "reserve";
        public const string matchWon					= "matchWon";
        public const string matchLost					= "matchLost";
        public const string matchDraw					= "matchDraw";
        public const string resumeMsg					= "resumeMsg";
        public const string exitMsg						= "exitMsg";
        /// <summary>
        /// Stamp and trainer keys from here carry a Key suffix in their values, while the training
        /// unlock keys do not.
        /// </summary>
        public const string StampBoughtKey				= "StampBoughtKey";    
        public const string free						= "free";        
        public const string TrainerLevelUpKey			= "TrainerLevelUpKey";
        public const string TrainerUpgradeKey			= "TrainerUpgradeKey";
        public const string NeedToTrainAllSkillBeforeLevelUpTrainerKey			= "NeedToTrainAllSkillBeforeLevelUpTrainerKey";
        public const string TrainerStampBoughtKey		= "TrainerStampBoughtKey";
        public const string TrainingLevelUnlock			= "TrainingLevelUnlock";
        public const string TrainingLevelUnlockPrize	= "TrainingLevelUnlockPrize";
    }
}

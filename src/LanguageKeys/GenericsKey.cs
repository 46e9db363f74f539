/*
 * Shared localization keys for match legs, skill-adequacy popups, injuries, call-ups, dribbling
 * feedback, save corruption and shipping messages. Each constant is the lookup string itself, so
 * editing a value changes which translation entry is fetched.
 */
namespace LanguageKeys
{
	public static class GenericsKey
    {
        /// <summary>
        /// FirstLeg and DirectMatch values add a Key suffix that their constant names lack.
        /// </summary>
        public const string FirstLeg						= "FirstLegKey";
        public const string DirectMatch						= "DirectMatchKey";
        public const string SingleLegGroupStageMatch		= "SingleLegGroupStageMatch";
        public const string PopUpSkillMediumInadequate		= "PopUpSkillMediumInadequate";
        public const string PopUpSkillVeryInadequate		= "PopUpSkillVeryInadequate";
        /// <summary>
        /// The value is singular, InjuredWeek, unlike the plural constant name.
        /// </summary>
        public const string InjuredWeeks					= "InjuredWeek";
        /// <summary>
        /// Maps to the bare key Regular, not to ConvocationRegular.
        /// </summary>
        public const string ConvocationRegular				= "Regular";
        public const string CorruptedSaveMessage			= "CorruptedSaveMessage";
        public const string WrongDribbling					= "WrongDribbling";
        public const string TimeoutDribbling				= "TimeoutDribbling";
        public const string OkMessage						= "OkMessage"; 
        // Shippings Keys
        public const string SkipShipping					= "SkipShippingKey";
		public const string WaitShipping					= "WaitShippingKey";
        public const string ShippingMessage					= "ShippingMessageKey";
        public const string ShippingFinishedMessage			= "ShippingFinishedMessageKey";
        public const string ShippingFinishedTitle			= "ShippingFinishedTitleKey";
        public const string ShippingTitle					= "ShippingTitleKey";
    }
}

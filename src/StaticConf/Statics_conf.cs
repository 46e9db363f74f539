/*
 * Gathers fixed names for Unity assets and sharing: atlas and sprite names, physics material
 * names, a camera behaviour ID and share strings. The only work happens at type initialisation,
 * where PhysicMaterialNames fills its lists and BehaviorID hashes its name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace StaticConf
{
	public static class AtlasTextureName
	{
		public const string iconMoney = "icon_money";
		public const string iconGold = "icon_gold";
		
		public const string ShopAtlas = "ShopAtlas_600";
		public const string InGameAtlas = "InGameAtlas_400";
		
		/// <summary>
		/// Each Icon name pairs with the Atlas field of the same prefix; the power and vision icons
		/// sit in TrainIconsAtlas2_0, the other four in TrainIconsAtlas_0.
		/// </summary>
		public static class TrainTutorial
		{
			public static string EnduranceIcon = "endurance";
			public static string PowerIcon =  "power";
			public static string VisionIcon =  "vision";
			public static string ControlIcon =  "control";
			public static string TechniqueIcon =  "technique";
			public static string PowerFeatIcon =  "powerFeat";
	     	
			public static string EnduranceAtlas =  "TrainIconsAtlas_0";
			public static string PowerAtlas = "TrainIconsAtlas2_0";
			public static string VisionAtlas = "TrainIconsAtlas2_0";
			public static string ControlAtlas = "TrainIconsAtlas_0";
			public static string TechniqueAtlas =  "TrainIconsAtlas_0";
			public static string PowerFeatAtlas = "TrainIconsAtlas_0";
		}
	}
	
	public static class PhysicMaterialNames
	{
		public const string Ball = "Ball";

        public const string GoalPost = "GoalPost";

        public const string Net = "Net";

        /// <summary>
        /// The value is the plural Characters, unlike the identifier.
        /// </summary>
        public const string Character = "Characters";
		
		public const string TrainingMetalObject = "TrainingMetalObject";
		public const string TrainingPin = "TrainingPin";
		public const string TrainingSilhouette = "TrainingSilhouette";
		public const string TrainingWoodenObject = "TrainingWoodenObject";

		
		/// <summary>
		/// Unity names a per-object material copy by appending this suffix, so comparing such a
		/// name to the values above needs the suffix handled first.
		/// </summary>
		public const string InstancePostfix = " (Instance)";

        /// <summary>
        /// Runs before the first use of All or AllGrounds; reading only a const does not trigger
        /// it, since consts are compiled into the caller. All lists the eight constants above;
        /// AllGrounds holds only Grass, which has no constant.
        /// </summary>
        static PhysicMaterialNames()
        {
			All = new List<string>() {Ball, GoalPost, Net, Character, TrainingMetalObject, TrainingPin, TrainingSilhouette, TrainingWoodenObject};
			AllGrounds = new List<string>() {"Grass"};
        }

		public static List<string> All;
		public static List<string> AllGrounds;
	}

    public static class CameraBehavior
    {
        public static class BehaviorID
        {
            /// <summary>
            /// string.GetHashCode is not guaranteed to match across runtimes or processes, so
            /// compare this ID only with values computed in the same run and never save it.
            /// </summary>
            public static readonly int NoMove = "NoMove".GetHashCode();
        }
    }

    public static class FacebookConf
    {
        public const string Namespace = "your_app_namespace";

        /// <summary>
        /// Member names are lowercase, so ToString gives the same text as the ActionType strings;
        /// won has no string counterpart there.
        /// </summary>
        public enum ActionTypeEnum
        {
            show,
            gain,
            sign,
            train,
            won
        }

        public static class ActionType
        {
            public static string Show = "show";
            public static string Gain = "gain";
            public static string Sign = "sign";
            public static string Train = "train";
        }

        public static class ObjectType
        {
            public static string Level = "level";
            public static string Contract = "contract";
            public static string Ability = "ability";
            public static string Statistics = "statistics";
        }

        public static class DictionaryKey
        {
            public const string ShareKey = "ShareKey";
            public const string StatisticOfKey = "StatisticOfKey";
            public const string SeasonKey = "SeasonKey";
            public const string CapsKey = "CapsKey";
            /// <summary>
            /// These four drop the Key suffix in their values, unlike the rest.
            /// </summary>
            public const string AssistKey = "Assist";
            public const string GoalKey = "Goal";
            public const string PassagesKey = "Passages";
            public const string ShareContractsMessageKey = "ShareContractsMessageKey";
            public const string ContractWithKey = "ContractWithKey";
            public const string NowGainKey = "NowGainKey";
            public const string LevelKey = "Level";
            public const string ShareStatisticsKey = "ShareStatisticsKey";
        }

        public static class DictionaryKeyTag
        {
            public const string TeamTag = "<TeamTag>";
            public const string GainValueTag = "<GainValueTag>";
        }
    }
}

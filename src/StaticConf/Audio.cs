/*
 * Audio configuration constants: audio group and source names, a notification file name,
 * preference keys with default volume and mute values, and threshold values. The nested classes
 * only group names, so each value is reached as Audio, then the group, then the member.
 */
using System;

namespace StaticConf
{
    public static class Audio
    {
		public static class AudioGroupsIds
		{
			public const String Music					= "Music";
			public const String Ambience				= "Ambience";
			public const String GameFx					= "GameFx";
		}
		
        public static class NotificationFileNames
        {
            public const String Generic                 = "reward_2-v1.wav";
        }

        public static class PlayerPref
        {
          	public const String  MainMuted              = "MainMuted";
          	public const String  MainVolume        	    = "MainVolume";
          	public const String  MusicMuted        	    = "MusicMuted";
          	public const String  MusicVolume       	    = "MusicVolume";
          	public const String  StadiumMuted      	    = "StadiumMuted";
          	public const String  StadiumVolume     	    = "StadiumVolume";
          	public const String  GameFxMuted       	    = "GameFxMuted";
          	public const String  GameFxVolume      	    = "GameFxVolume";
            public const Single  DefaultVolume          = 0.5f;
            public const Single  MusicDefaultVolume     = 0.5f;
            /// <summary>
            /// The default mute state is an Int32, 1, rather than a bool.
            /// </summary>
            public const Int32   DefaultMuteState       = 1;
        }

		public static class SourcesIds
		{
			public const String StandardSource				= "StandardSource";
			public const String MusicSource					= "MusicSource";
			public const String CrowdAmbienceSource			= "CrowdAmbienceSource";
			public const String GameFXSource				= "GameFXSource";
		}
		
		public static class Thresholds
		{
			/// <summary>
			/// BooPercentage 0.363 and CheerPercentage 0.636 sit below and above 0.5, leaving a gap
			/// between them.
			/// </summary>
			public const Single BooPercentage				= 0.363f;
			public const Single CheerPercentage				= 0.636f;
			public const Single MinAudibleVelocity			= 1.2f;
			/// <summary>
			/// InitialVolume equals DefaultVolume in PlayerPref, both 0.5, but they are separate
			/// constants.
			/// </summary>
			public const Single InitialVolume				= 0.5f;
		}
    }
}

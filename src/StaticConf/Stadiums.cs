using UnityEngine;
using System.Linq;

namespace StaticConf {
	/// <summary>
	/// <para>
	/// Stadiums static configuration.
	/// </para>
	/// </summary>
	public static class Stadiums
	{
        /// <summary>
		/// <para>
        /// Percentage of rainy stadium weather
		/// </para>
		/// </summary>
		public const float RainyPercentage = 0.50f;
		
        /// <summary>
		/// <para>
        /// Percentage of the crowd color saturation comparing to the original team base color
		/// </para>
		/// </summary>
		public const float CrowdColorSaturation = 0.50f;

        /// <summary>
        /// <para>
        /// Given a team base color, returns this color but with crowd saturation
        /// </para>
        /// </summary>
        public static Color GetCrowdSaturatedColor(Color color) 
        {
            // Only the g component of the HSV colour is scaled, by 0.5. For example, 0.8 becomes
            // 0.4, while r and b are kept.
            Color hsvColor = ShirtUtils.RGBtoHSV(color);
            hsvColor.g *= CrowdColorSaturation;
            return ShirtUtils.HSVtoRGB(hsvColor);
        }

		
		/// <summary>
		/// <para>
		/// Stadium Infos folder:
		/// </para>
		/// 
		/// <para>
		/// Contains one .json file per stadium
		/// Each .json file is named "STADIUM_ID" followed by the suffix choosen in StadiumInfoSuffix: 
		/// example: stadio_olimpico_StadiumInfo.json or stadio_street_StadiumInfo.json
		/// </para>
		/// 
		/// <para>
		/// Contents of a stadium .json file:
		/// id: unique identifier of the stadium
		/// stadiumPrefab: prefab of the stadium stored in "res/Prefabs/Stadiums/" , example: Stadio_olimpico  or  New_Stadium
		/// ambientPrefab: prefab of the stadium ambience, stored in "res/Prefabs/Stadiums/" , example: StadiumAmbient
		/// stadiumGroups: set of associations between an id (for example "day") with a list of "stadium detail scriptable objects" that controls the stadium configuration (textures, visibility, etc)
		/// ambientGroups: set of associations between an id (for example "day") with a list of ambience configs (audios, fireworks, light configs)
		/// sharedAudioGroups: map of common audios shared by all ambience configs
		/// </para>
		///  	
		/// 
		/// <para>	
		/// Note: the stadiumInfo file is optional, it not exists, the answer is default.
		/// </para>
		/// 
		/// <para>	
		/// Stadium Infos textures folder:
		/// </para>
		/// 
		/// <para>
		/// Contains one .AssetBundle file per stadium 
		/// Each .AssetBundle file is named "STADIUM_ID" followed by the suffix choosen in StadiumTexturesBundleSuffix
		/// Each assetbundle contains several textures used by the scriptable objects with the right name
		/// The .AssetBundle file is stored in res/
		/// example: stadio_olimpico_textures.assetbundle
		/// </para>
		/// 
		/// <para>
		/// Stadium Infos audios folder:
		/// </para>
		/// 
		/// <para>
		/// Contains one .AssetBundle file per stadium 
		/// Each .AssetBundle file is named "STADIUM_ID" followed by the suffix choosen in StadiumAudioBundleSuffix
		/// Each assetbundle contains several audio used by the scriptable objects with the right name
		/// The .AssetBundle file is stored in res/
		/// example: stadio_olimpico_audio.assetbundle
		/// </para>
		/// 
		/// <para>
		/// LOD,CrowdDensity,Textures,AudioBundle system maintenance guide:
		/// A) If we want to add a new stadium:
		/// A.1) Place the stadiumPrefab "STADIUMNAME.prefab" and the stadiumAmbient "STADIUMAMBIENT.prefab" in the folder res/Prefabs/Stadiums/
		/// A.2) Make sure the stadiumPrefab has the following tags: XX_only, YY. where XX is LOD_01, LOD_02 or LOD_03 and where YY is Crowd_Low, Crowd_Mid or Crowd_High
		/// A.3) Make sure the stadiumPrefab has the following tags if it has texture system: STADIUMNAME_textures
		/// A.4) Make sure the stadiumPrefab has the following tags if it has audio system: STADIUMNAME_audio
		/// A.5) Place the stadiumInfo .json at res/StadiumInfo/
		/// A.6) Place the stadiumTextures .assetbundle at res/
		/// A.7) Place the stadiumAudio .assetbundle at res/
		/// </para>
		/// 
		/// <para>
		/// B) If we want to add more different models to an existing stadium:
		/// B.1) Add or remove a model from the the stadiumPrefab
		/// B.2) Add or remove asset bundles for the textures/audio of that model
		/// B.3) Modify the .json for that stadium so that the stadiumPrefab groups and stadiumDetail groups are adjusted for this new model
		/// </para>
		/// </summary>
		public static class StadiumId {
			/// <summary>
			/// Ids are joined with the suffixes below to form file names. For example,
			/// "Stadio_olimpico" plus "_StadiumInfo" gives "Stadio_olimpico_StadiumInfo".
			/// InternationalStadium is "New_Stadium", not a "Stadio_" name.
			/// </summary>
			public const string OlimpicStadium = "Stadio_olimpico";
			public const string StreetStadium = "Stadio_street";
			public const string IndoorStadium = "Stadio_indoor";
			public const string InternationalStadium = "New_Stadium";
			public const string FavelasStadium = "Stadio_favelas";
			public const string CageStadium ="Stadio_cage";
		}
		
        /// <summary>
		/// <para>
        /// Folder in res/ where stadium prefabs are stored
		/// </para>
		/// </summary>
		public const string StadiumPrefabFolder = "Stadiums/";
		
        /// <summary>
		/// <para>
        /// Folder in res/ where stadium infos are stored
		/// </para>
		/// </summary>
		public const string StadiumInfoFolder = "StadiumInfo/";
	
        /// <summary>
		/// <para>
        /// Suffix at the end of the file name for stadium info files, before the ".json" at the end
		/// </para>
		/// </summary>
		public const string StadiumInfoSuffix = "_StadiumInfo";
		
        /// <summary>
		/// <para>
        /// Suffix at the end of the file name for stadiums with textures system, before the ".assetbundle" at the end
		/// </para>
		/// </summary>
		public const string StadiumTexturesBundleSuffix= "_textures";
		
        /// <summary>
		/// <para>
        /// Suffix at the end of the file name for stadiums with audio system, before the ".assetbundle" at the end
		/// </para>
		/// </summary>
		public const string StadiumAudioBundleSuffix= "_audio";

        /// <summary>
        /// <para>
        /// Prefix of the Loader UID of the stadium blending functionality
        /// </para>
        /// </summary>
        public const string StadiumLoaderResourceUIDPrefix = "Stadium_";

        /// <summary>
        /// <para>
        /// Prefix of the Loader UID of the stadium ambiente blending functionality
        /// </para>
        /// </summary>
        public const string StadiumAmbientLoaderResourceUIDPrefix = "StadiumAmbient_";

        /// <summary>
        /// <para>
        /// Path in res/ of the stadium ambient prefab
        /// </para>
        /// </summary>
        public const string StadiumAmbientPrefab = "Stadiums/StadiumAmbient";
	
        #region Audio groups
        /// <summary>
		/// <para>
        /// Stadium Audio Prefab AudioGroup prefix
		/// </para>
		/// </summary>
		public const string StadiumAudio = "StadiumAudio";
		
        /// <summary>
		/// <para>
        /// Stadium Shared Audio Prefab Shared Audio AudioGroup prefix
		/// </para>
		/// </summary>
		public const string StadiumSharedAudio = "StadiumSharedAudio"; 
        #endregion 

		#region Stadium levels, crowd and loading
		/// <summary>
		/// <para>
		/// Basic tags attached to a certain level/type of stadium
		/// </para>
		/// </summary>
		public static class StadiumLevelTags {
			/// <summary>
			/// Each level lists the LOD tags it includes. High has "Lod_03" and "Lod_02" but not
			/// "Lod_02_only", Mid has "Lod_02" and "Lod_02_only", and Low has only "Lod_01_only".
			/// Readonly fixes the array reference only: its elements can still be overwritten, and
			/// that change reaches every reader.
			/// </summary>
			public static readonly string[] LevelLow = {"Lod_01_only"};
			public static readonly string[] LevelMid = {"Lod_02", "Lod_02_only"};
			public static readonly string[] LevelHigh = {"Lod_03", "Lod_02"};
		}
		
		/// <summary>
		/// <para>
		/// Basic tags attached to a certain density of crowd
		/// </para>
		/// </summary>
		public static class CrowdDensityTags {
			/// <summary>
			/// Crowd sets are cumulative: each level repeats the tags of every lower level, so High
			/// is {High, Mid, Low}. A new density level keeps this pattern only if it lists all the
			/// lower tags too.
			/// </summary>
			public static readonly string[] LevelLow = {"Crowd_Low"};
			public static readonly string[] LevelMid = {"Crowd_Mid", "Crowd_Low"};
			public static readonly string[] LevelHigh = {"Crowd_High", "Crowd_Mid", "Crowd_Low"};
		}
		
		/// <summary>
		/// <para>
		/// Available crowd densities
		/// </para>
		/// </summary>
		public static class CrowdDensity {
			/// <summary>
			/// Numbered 0 to 3 by rising density. LevelLow to LevelHigh line up with the three
			/// CrowdDensityTags arrays, and LevelNone has no tag array.
			/// </summary>
			public const int LevelNone = 0;
			public const int LevelLow = 1;
			public const int LevelMid = 2;
			public const int LevelHigh = 3;
		}
		
		/// <summary>
		/// <para>
		/// Available stadium levels (also known as LODs)
		/// </para>
		/// </summary>
		public static class StadiumLevel {
			/// <summary>
			/// Same 0 to 3 numbering as CrowdDensity. LevelNone has no entry in StadiumLevelTags.
			/// </summary>
			public const int LevelNone = 0;
			public const int LevelLow = 1;
			public const int LevelMid = 2;
			public const int LevelHigh = 3;
		}
        
		/// <summary>
		/// <para>
		/// Available tasks priorities related to stadium loading
		/// </para>
		/// </summary>
		public static class TaskPriority {
			/// <summary>
			/// All values are distinct. Every stadium task ranks above every ambient task, and each
			/// group runs info, textures, build from 6 down to 4 and from 3 down to 1.
			/// </summary>
			public const int StadiumLoadInfo = 6;
			public const int StadiumLoadTextures = 5;
			public const int StadiumBuild = 4;
			public const int AmbientLoadInfo = 3;
			public const int AmbientLoadTextures = 2;
			public const int AmbientBuild = 1;
		}
		
		/// <summary>
		/// <para>
		/// Stadium ambient (day,night, etc) identifiers
		/// </para>
		/// </summary>
		public static class AmbientId {
			/// <summary>
			/// All lists the ids in the order DAY, NIGHT, RAINY, OTHER, which differs from the
			/// field order above. It is a mutable static array and must be updated by hand when an
			/// id is added.
			/// </summary>
			public const string Day = "DAY";
			public const string Other = "OTHER";
			public const string Night = "NIGHT";
			public const string Rainy = "RAINY";
			public static string[] All = {"DAY", "NIGHT", "RAINY", "OTHER"};
		}
        #endregion
    }
}

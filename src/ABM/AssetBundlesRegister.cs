using System.Collections.Generic;

namespace ABM {
	/// <summary>
	/// Maps each bundle id to its name and version. The table is filled once by the static
	/// constructor before first use.
	/// </summary>
	public static class AssetBundlesRegister {

        static AssetBundlesRegister() {
			Register( (int)AssetBundlesIds.OlimpicStadiumTextures, AssetBundlesNames.OlimpicStadiumTextures, AssetBundlesVersions.OlimpicStadiumTextures );
			Register( (int)AssetBundlesIds.StreetStadiumTextures, AssetBundlesNames.StreetStadiumTextures, AssetBundlesVersions.StreetStadiumTextures );
			Register( (int)AssetBundlesIds.IndoorStadiumTextures, AssetBundlesNames.IndoorStadiumTextures, AssetBundlesVersions.IndoorStadiumTextures );
            Register((int)AssetBundlesIds.InternationalStadiumTextures, AssetBundlesNames.InternationalStadiumTextures, AssetBundlesVersions.InternationalStadiumTextures);
            Register( (int)AssetBundlesIds.FavelasStadiumTextures, AssetBundlesNames.FavelasStadiumTextures, AssetBundlesVersions.FavelasStadiumTextures );
			Register( (int)AssetBundlesIds.CageStadiumTextures, AssetBundlesNames.CageStadiumTextures, AssetBundlesVersions.CageStadiumTextures );

			Register( (int)AssetBundlesIds.OlimpicStadiumAudio, AssetBundlesNames.OlimpicStadiumAudio, AssetBundlesVersions.OlimpicStadiumAudio );
			Register( (int)AssetBundlesIds.StreetStadiumAudio, AssetBundlesNames.StreetStadiumAudio, AssetBundlesVersions.StreetStadiumAudio );
			Register( (int)AssetBundlesIds.IndoorStadiumAudio, AssetBundlesNames.IndoorStadiumAudio, AssetBundlesVersions.IndoorStadiumAudio );
            Register((int)AssetBundlesIds.InternationalStadiumAudio, AssetBundlesNames.InternationalStadiumAudio, AssetBundlesVersions.InternationalStadiumAudio);
            Register( (int)AssetBundlesIds.FavelasStadiumAudio, AssetBundlesNames.FavelasStadiumAudio, AssetBundlesVersions.FavelasStadiumAudio );
			Register( (int)AssetBundlesIds.CageStadiumAudio, AssetBundlesNames.CageStadiumAudio, AssetBundlesVersions.CageStadiumAudio );


            Register((int)AssetBundlesIds.GameTextures, AssetBundlesNames.GameTextures, AssetBundlesVersions.GameTextures);
            Register((int)AssetBundlesIds.PlayerAnimations, AssetBundlesNames.PlayerAnimations, AssetBundlesVersions.PlayerAnimations);
            Register((int)AssetBundlesIds.Languages, AssetBundlesNames.Languages, AssetBundlesVersions.Languages);
            // TextureAtlas is a property, so the name registered is whatever it returns when this
            // constructor runs.
            Register((int)AssetBundlesIds.TextureAtlas, AssetBundlesNames.TextureAtlas, AssetBundlesVersions.TextureAtlas);
        }

		static Dictionary<int, int> versions = new Dictionary<int, int>();
		static Dictionary<int, string> names = new Dictionary<int, string>();

        /// <summary>
        /// The first registration of an id wins; a repeated id is ignored without error, so its
        /// name and version are never overwritten.
        /// </summary>
        private static void Register(int id, string name, int version) {
			if( !versions.ContainsKey( id ) ) {
				versions.Add( id, version );
				names.Add( id, name );				
			}
		}
		
		/// <summary>
		/// Throws KeyNotFoundException for an id that was never registered.
		/// </summary>
		public static int GetVersion(int id) {
			return versions[id];
		}

		public static string GetName(int id) {
			return names[id];
		}
		
	}
}

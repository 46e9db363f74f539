/*
 * Builds a lookup from bundle id to bundle name and version when the type is initialised, so the
 * first call to GetName or GetVersion runs the static constructor that registers every bundle.
 * Register writes both dictionaries together, keeping them keyed by the same ids, and the getters
 * only read them afterwards.
 */
using System.Collections.Generic;

namespace ABM {
	public static class AssetBundlesRegister {

        /// <summary>
        /// C# runs the static field initialisers below before this body, so versions and names
        /// already exist when Register is called. Each line takes its name and version from the
        /// matching members of AssetBundlesNames and AssetBundlesVersions.
        /// </summary>
        static AssetBundlesRegister() {
			Register(AssetBundlesIds.OlimpicStadiumTextures, AssetBundlesNames.OlimpicStadiumTextures, AssetBundlesVersions.OlimpicStadiumTextures );
			Register(AssetBundlesIds.StreetStadiumTextures, AssetBundlesNames.StreetStadiumTextures, AssetBundlesVersions.StreetStadiumTextures );
			Register(AssetBundlesIds.IndoorStadiumTextures, AssetBundlesNames.IndoorStadiumTextures, AssetBundlesVersions.IndoorStadiumTextures );
            Register(AssetBundlesIds.InternationalStadiumTextures, AssetBundlesNames.InternationalStadiumTextures, AssetBundlesVersions.InternationalStadiumTextures);
            Register(AssetBundlesIds.FavelasStadiumTextures, AssetBundlesNames.FavelasStadiumTextures, AssetBundlesVersions.FavelasStadiumTextures );
			Register(AssetBundlesIds.CageStadiumTextures, AssetBundlesNames.CageStadiumTextures, AssetBundlesVersions.CageStadiumTextures );

			Register(AssetBundlesIds.OlimpicStadiumAudio, AssetBundlesNames.OlimpicStadiumAudio, AssetBundlesVersions.OlimpicStadiumAudio );
			Register(AssetBundlesIds.StreetStadiumAudio, AssetBundlesNames.StreetStadiumAudio, AssetBundlesVersions.StreetStadiumAudio );
			Register(AssetBundlesIds.IndoorStadiumAudio, AssetBundlesNames.IndoorStadiumAudio, AssetBundlesVersions.IndoorStadiumAudio );
            Register(AssetBundlesIds.InternationalStadiumAudio, AssetBundlesNames.InternationalStadiumAudio, AssetBundlesVersions.InternationalStadiumAudio);
            Register(AssetBundlesIds.FavelasStadiumAudio, AssetBundlesNames.FavelasStadiumAudio, AssetBundlesVersions.FavelasStadiumAudio );
			Register(AssetBundlesIds.CageStadiumAudio, AssetBundlesNames.CageStadiumAudio, AssetBundlesVersions.CageStadiumAudio );


            Register(AssetBundlesIds.GameTextures, AssetBundlesNames.GameTextures, AssetBundlesVersions.GameTextures);
            Register(AssetBundlesIds.PlayerAnimations, AssetBundlesNames.PlayerAnimations, AssetBundlesVersions.PlayerAnimations);
            Register(AssetBundlesIds.Languages, AssetBundlesNames.Languages, AssetBundlesVersions.Languages);
            Register(AssetBundlesIds.TextureAtlas, AssetBundlesNames.TextureAtlas, AssetBundlesVersions.TextureAtlas);
        }

		static Dictionary<int, int> versions = new Dictionary<int, int>();
		static Dictionary<int, string> names = new Dictionary<int, string>();

        /// <summary>
        /// The first registration of an id wins; a repeated id is skipped in both dictionaries, so
        /// they never drift apart.
        /// </summary>
        private static void Register(int id, string name, int version) {
			if( !versions.ContainsKey( id ) ) {
				versions.Add( id, version );
				names.Add( id, name );				
			}
		}
		
		/// <summary>
		/// Throws KeyNotFoundException for an id that was never registered; GetName behaves the
		/// same way.
		/// </summary>
		public static int GetVersion(int id) {
			return versions[id];
		}

		public static string GetName(int id) {
			return names[id];
		}
		
	}
}

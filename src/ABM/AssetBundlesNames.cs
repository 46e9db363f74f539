/*
 * Holds the fixed bundle name strings that AssetBundlesRegister pairs with ids and versions: one
 * texture bundle and one audio bundle per stadium, plus shared bundles for animations, languages,
 * game textures and the texture atlas.
 */
namespace ABM {
	public static class AssetBundlesNames {
        /// <summary>
        /// These are const, so the compiler copies each value into the code that reads it, and
        /// changing one means rebuilding every user.
        /// </summary>
        public const string OlimpicStadiumTextures = "Stadio_olimpico_textures";
        public const string StreetStadiumTextures = "Stadio_street_textures";
        public const string IndoorStadiumTextures = "Stadio_indoor_textures";
        public const string InternationalStadiumTextures = "New_Stadium_textures";
        public const string FavelasStadiumTextures = "Stadio_favelas_textures";
        public const string CageStadiumTextures = "Stadio_cage_textures";
		
        public const string OlimpicStadiumAudio = "Stadio_olimpico_audio";
        public const string StreetStadiumAudio = "Stadio_street_audio";
        public const string IndoorStadiumAudio = "Stadio_indoor_audio";
        public const string InternationalStadiumAudio = "New_Stadium_audio";
        public const string FavelasStadiumAudio = "Stadio_favelas_audio";
        public const string CageStadiumAudio = "Stadio_cage_audio";

		public const string PlayerAnimations = "player_animations";
		public const string Languages = "languages";
		public const string GameTextures = "game_textures";
        private const string TextureAtlasHigh = "AtlasHigh";
        private const string TextureAtlasLow = "AtlasLow";

		/// <summary>
		/// The getter returns TextureAtlasHigh in every case, so the atlas bundle is registered
		/// under the AtlasHigh name.
		/// </summary>
		public static string TextureAtlas {
			get {
                return TextureAtlasHigh;
			}
		}
	}
}

/*
 * Supplies the version number registered with each asset bundle id; every bundle is currently at
 * version 1.
 */
namespace ABM {
	public static class AssetBundlesVersions {
		/// <summary>
		/// These are static readonly rather than const, so other code reads the value at run time
		/// instead of having it compiled in.
		/// </summary>
		public static readonly int OlimpicStadiumTextures = 1;
		public static readonly int StreetStadiumTextures = 1;
		public static readonly int IndoorStadiumTextures = 1;
        public static readonly int InternationalStadiumTextures = 1;
        public static readonly int FavelasStadiumTextures = 1;
		public static readonly int CageStadiumTextures = 1;

		public static readonly int OlimpicStadiumAudio = 1;
		public static readonly int StreetStadiumAudio = 1;
		public static readonly int IndoorStadiumAudio = 1;
        public static readonly int InternationalStadiumAudio = 1;
        public static readonly int FavelasStadiumAudio = 1;
		public static readonly int CageStadiumAudio = 1;

		public static readonly int PlayerAnimations = 1;
		public static readonly int Languages = 1;
		public static readonly int GameTextures = 1;
		public static readonly int TextureAtlas = 1;
	}
}

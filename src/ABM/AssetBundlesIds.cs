/*
 * Holds the integer identifiers that the asset bundle classes use as bundle keys, such as
 * BaseRequest.assetBundleId and the manager's in-memory cache. Each value is the hash code of a
 * bundle name string, computed once when the class is first initialized.
 */
using System;

namespace ABM
{

	/* Asset bundle identifiers. */
	public static class AssetBundlesIds {
		/// <summary>
		/// Texture bundles, one per stadium variant.
		/// </summary>
		public  static readonly Int32 OlimpicStadiumTextures	= "Stadio_olimpico_textures".GetHashCode();
		public static readonly Int32 StreetStadiumTextures		= "Stadio_street_textures".GetHashCode();
		public static readonly Int32 IndoorStadiumTextures 		= "Stadio_indoor_textures".GetHashCode();
		public static readonly Int32 InternationalStadiumTextures = "New_Stadium_textures".GetHashCode();
		public static readonly Int32 FavelasStadiumTextures	= "Stadio_favelas_textures".GetHashCode();
		public static readonly Int32 CageStadiumTextures = "Stadio_cage_textures".GetHashCode();
		
		/// <summary>
		/// Audio bundles, paired one to one with the texture bundles above.
		/// </summary>
		public static readonly Int32 OlimpicStadiumAudio		= "Stadio_olimpico_audio".GetHashCode();
		public static readonly Int32 StreetStadiumAudio		= "Stadio_street_audio".GetHashCode();
		public static readonly Int32 IndoorStadiumAudio		= "Stadio_indoor_audio".GetHashCode();
		public static readonly Int32 InternationalStadiumAudio = "New_Stadium_audio".GetHashCode();
		public static readonly Int32 FavelasStadiumAudio		= "Stadio_favelas_audio".GetHashCode();
		public static readonly Int32 CageStadiumAudio = "Stadio_cage_audio".GetHashCode();
		
		public static readonly Int32 PlayerAnimations			= "player_animations".GetHashCode();
		public static readonly Int32 Languages					= "languages".GetHashCode();
		public static readonly Int32 GameTextures				= "game_textures".GetHashCode();
		/// <summary>
		/// Hashes a name constant from AssetBundlesNames instead of a literal string.
		/// </summary>
		public static readonly Int32 TextureAtlas				= AssetBundlesNames.TextureAtlas.GetHashCode();
	}
}

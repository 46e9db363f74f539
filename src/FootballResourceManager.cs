/*
 * Central registry for football match resources, created once on first use of Instance. The
 * constructor maps each resource type id to its own loader instance; the third RegisterStorage
 * argument is 5 for skin sets, 0 for uniform sets, animation clips and prefabs, and 1 for all
 * others. Types 10 and 11 (both player shirts) and 14 (shoes) share the ShirtTextureLoader class,
 * and types 12 and 13 share ShirtAtlasTextureLoader. Callers go through Create, which picks the
 * loader for the requested type, and the loaders call back into Instance to inspect other stored
 * sets when they are destroyed.
 */
using UnityEngine;

public class FootballResourceManager : ResourceManager {

	public const int _TYPE_PRIMARY_STADIUM				=	1;
	public const int _TYPE_PRIMARY_AMBIENT				=	2;
	public const int _TYPE_SECONDARY_STADIUM			=	3;
	public const int _TYPE_SECONDARY_AMBIENT			=	4;
	public const int _TYPE_PRIMARY_PLAYER_SHIRT_TEXTURE	=	10;
	public const int _TYPE_SECONDARY_PLAYER_SHIRT_TEXTURE=	11;
	public const int _TYPE_TEAM_SHIRT_TEXTURE			=	12;
	public const int _TYPE_OPPONENT_SHIRT_TEXTURE		=	13;
	public const int _TYPE_PLAYER_SHOES_TEXTURE			=	14;
	public const int _TYPE_PLAYER_NUMBER_TEXTURE		=	15;
	public const int _TYPE_SKIN_TEXTURE_SET				=	16;
	public const int _TYPE_HAIR_SET						=	17;
	public const int _TYPE_UNIFORM_TEXTURE_SET			=	18;
	public const int _TYPE_BALL_TEXTURE_SET				=	19;
	public const int _TYPE_PLAYER_ANIMATION_CLIP		=	20;
	public const int _TYPE_PREFAB						=	100;

	/// <summary>
	/// A separate loader object is built for every registration, even when two types use the same
	/// class, so loaders that keep per-request state in fields never share it across types.
	/// </summary>
	private FootballResourceManager() {
		RegisterStorage(_TYPE_PRIMARY_STADIUM, new StadiumLoader(), 1);
		RegisterStorage(_TYPE_PRIMARY_AMBIENT, new StadiumAmbientLoader(), 1);
		RegisterStorage(_TYPE_SECONDARY_STADIUM, new StadiumLoader(), 1);
		RegisterStorage(_TYPE_SECONDARY_AMBIENT, new StadiumAmbientLoader(), 1);
		RegisterStorage(_TYPE_PRIMARY_PLAYER_SHIRT_TEXTURE, new ShirtTextureLoader(), 1);
		RegisterStorage(_TYPE_SECONDARY_PLAYER_SHIRT_TEXTURE, new ShirtTextureLoader(), 1);
		RegisterStorage(_TYPE_PLAYER_SHOES_TEXTURE, new ShirtTextureLoader(), 1);
		RegisterStorage(_TYPE_TEAM_SHIRT_TEXTURE, new ShirtAtlasTextureLoader(), 1);
		RegisterStorage(_TYPE_OPPONENT_SHIRT_TEXTURE, new ShirtAtlasTextureLoader(), 1);
		RegisterStorage(_TYPE_PLAYER_NUMBER_TEXTURE, new NumberTextureLoader(), 1);
		RegisterStorage(_TYPE_SKIN_TEXTURE_SET, new SkinTextureSetLoader(), 5);
		RegisterStorage(_TYPE_HAIR_SET, new HairSetLoader(), 1);
		RegisterStorage(_TYPE_UNIFORM_TEXTURE_SET, new UniformTextureSetLoader(), 0);
		RegisterStorage(_TYPE_PLAYER_ANIMATION_CLIP, new PlayerAnimClipLoader(), 0);
		RegisterStorage(_TYPE_BALL_TEXTURE_SET, new BallTextureSetLoader(), 1);
		RegisterStorage(_TYPE_PREFAB, new PrefabLoader(), 0);
	}


	/// <summary>
	/// Filled lazily by the Instance getter; the constructor is private, so every caller shares
	/// this one object and its registrations.
	/// </summary>
	private static FootballResourceManager instance = null;

	/// <summary>
	/// The constructor, and so every RegisterStorage call, runs on the first read of this property.
	/// </summary>
	public static FootballResourceManager Instance {
		get {
			if (instance == null) {
				instance = new FootballResourceManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Passes both arguments to the base implementation unchanged; because it is declared with new,
	/// calls made through a ResourceManager reference bind to the base method directly.
	/// </summary>
	public new void Create (BaseResourceParams baseParams, System.Action<BaseResourceParams> onFinish)
	{
		base.Create (baseParams, onFinish);
	}
}

/*
 * Integer keys for effect entries, each one the hash of a fixed name, computed once when the class
 * is first used.
 */
namespace StaticConf
{
	public static class EffecsID
	{
		public static readonly int actionFlareID = "ActionFlare".GetHashCode();
		public static readonly int actionPostEffectsID = "ActionPostEffects".GetHashCode();
		public static readonly int actionRain = "ActionRain".GetHashCode();
		public static readonly int tackleQTEPostEffectsID = "tackleQTEEffect".GetHashCode();
	}
}

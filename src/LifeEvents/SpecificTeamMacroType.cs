/*
 * Club or National team kind for life events; Club is zero.
 */
namespace LifeEvents {
	public enum SpecificTeamMacroType { Club, National }
}

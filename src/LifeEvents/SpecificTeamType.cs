/*
 * Team kinds for life events, from Suburbs at zero to National.
 */
namespace LifeEvents {
	public enum SpecificTeamType { Suburbs, Street, Club, National }
}

/*
 * Kinds of football match; RegularMatch is zero and the default.
 */
namespace MatchDataConverter {
	public enum FootballMatchType {
		RegularMatch,
		Training,
		Tutorial,
		Challenge
	}
}

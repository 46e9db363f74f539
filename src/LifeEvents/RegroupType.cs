/*
 * Regrouping modes: none, random or priority; RegroupNone is zero.
 */
namespace LifeEvents {
	public enum RegroupType {
		RegroupNone,
		RegroupRandom,
		RegroupPriority
	}
}

/*
 * Life event categories; Default is the zero value.
 */
namespace LifeEvents {
	public enum LifeEventType
	{
		Default,
		Story,
		Tutorial
	}
}

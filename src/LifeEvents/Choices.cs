/*
 * Life event choices Yes, No, Next and Ok; Yes is the zero default.
 */
namespace LifeEvents {
	public enum Choices {  Yes, No, Next, Ok }
}

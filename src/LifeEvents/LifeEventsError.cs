/*
 * Life event availability and run-state results, with Available at zero.
 */
namespace LifeEvents {
	public enum LifeEventsError {
		Available,
		NotAvailable,
		Begin,
		Completed,
		PopupNotAvailable,
		AlreadyRunning,
        AlreadyEnqueued
	}
}

/*
 * Scheduler event values; FinishedScheduling is the only one, valued zero.
 */
using UnityEngine;

public enum SchedulerEvent
{
	FinishedScheduling,
}

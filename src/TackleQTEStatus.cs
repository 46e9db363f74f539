/*
 * Tackle QTE states; Started is zero, so it is the default.
 */
using UnityEngine;

public enum TackleQTEStatus
{
	Started,
	Intercepted,
	NotIntercepted,
	Foul,
	Missed
}

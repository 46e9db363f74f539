/*
 * Playback modes; the signs of Backward and Forward give direction, and Stopped is zero.
 */
using UnityEngine;

public enum PlayType
{
	Backward = -1,
	Stopped = 0,
	Forward = 1,
	Recording = 2,
	Paused = 3,
}

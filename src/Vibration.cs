/*
 * Global switch for device vibration: Vibrate calls Handheld.Vibrate only when enabled is true,
 * and enabled starts out false.
 */
using UnityEngine;

public static class Vibration {

	public static bool enabled = false;

	public static void Vibrate()
	{
		if (enabled)
		    Handheld.Vibrate();
	}
}

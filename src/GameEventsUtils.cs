/*
 * Combines GameEvent flag values into int masks: OR sets the listed bits, while XOR against
 * int.MaxValue clears them, so an event listed twice toggles back in.
 */
using MatchSimulator;

public static class GameEventsUtils {

	public static int GetFlagsByEvents(params GameEvent[] gameEvents) {
		int flags = 0;
		
		for(int i=0; i<gameEvents.Length; ++i) {
			flags |= (int) gameEvents[i];
		}

		return flags;
	}

	public static int GetFlagsExceptEvents(params GameEvent[] gameEvents) {
		int flags = int.MaxValue;
		
		for(int i=0; i<gameEvents.Length; ++i) {
			flags ^= (int) gameEvents[i];
		}
		
		return flags;
	}
}

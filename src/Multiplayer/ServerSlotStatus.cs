namespace Multiplayer
{
    //All phases which can always happened in the server;
    public enum ServerSlotStatus
    {
        /// <summary>
        /// Like ServerMatchStatus but with no RUNNING, so RESIGNED and EXPIRED are one lower.
        /// </summary>
        WAITING = 0,
        UPDATED = 1,
		ACTIVE = 2,
        CLOSED = 3,
		RESIGNED = 4,
        EXPIRED = 5,
		Null = -1
    }
}

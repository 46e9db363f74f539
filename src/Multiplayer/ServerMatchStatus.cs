namespace Multiplayer
{
    //All phases which can always happened in the server;
    public enum ServerMatchStatus
    {
        /// <summary>
        /// The values are exchanged with the server; keep the numbers as they are.
        /// </summary>
        WAITING = 0,
        UPDATED = 1,
		ACTIVE = 2,
        CLOSED = 3,
        RUNNING = 4,
		RESIGNED = 5,
		EXPIRED = 6
    }
}

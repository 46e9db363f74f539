namespace Multiplayer
{
    //All phases which can always happened in the server;
    public enum ServerTurnStatus
    {
        /// <summary>
        /// Same numbering as ServerMatchStatus.
        /// </summary>
        WAITING = 0,
        UPDATED = 1,
		ACTIVE = 2,
        CLOSED = 3,
        RUNNING = 4,
		RESIGNED = 5,
		EXPIRED = 6,
		Null = -1
    }
}

namespace Multiplayer
{
    //All phases which can always happened in the server;
    public enum ServerProfileStatus
    {
        /// <summary>
        /// Numbering differs from the match and slot statuses, for example RESIGNED is 3 here and 5
        /// for matches.
        /// </summary>
        WAITING = 0,
        ACTIVE = 1,
		SPECTATOR = 2,
		RESIGNED = 3,
		EXPIRED = 4,
		PopulationPhase = -1
    }
}

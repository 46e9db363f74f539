namespace Multiplayer
{
    //All phases which can always happened in the server;
    public enum ServerPlayerStatus
    {
        /// <summary>
        /// Only one status is defined, with value 0.
        /// </summary>
        Ready = 0
    }
}

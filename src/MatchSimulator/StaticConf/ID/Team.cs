namespace MatchSimulator.StaticConf.ID
{
    /// <summary>
    /// Team actor ids that are not a club: the referees, whose actions count for no player.
    /// </summary>
    public static class Team
    {
        public static int referees = "referees".GetHashCode();
    }
}

/// <summary>
/// Staff levels and two ranks for a player, stored as plain ints held by value.
/// </summary>
public struct PlayerStaffData
{
    public int physiotherapistLevel;
    public int personalTrainerLevel;
    public int personalCoachLevel;
    public int pressAgentLevel;
    public int mentorLevel;
    public int personalTrainerRank;
    public int personalCoachRank;
}

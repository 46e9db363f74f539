/*
 * Output of one simulated action: the active player, event flags, performance and time advance,
 * plus a batch of commands. Commands is created once and cannot be replaced from outside, so Reset
 * clears it in place, along with every flag, before calling the base reset.
 */
using MatchSimulator;

public class SoccerResponseData : BaseResponseData
{
    public SimulatorPlayerData ActivePlayer;

    public bool ChangePossession;
    public bool Goal;
    public bool Assist;
    public bool AdvancePitch;

    public float PlayerPerformance;
    public float AdvanceTime;

    public bool Corner;
    public bool Penalty;
    public bool FreeKick;

    public bool Contact;
    public bool YellowCard;
    public bool RedCard;
    public bool Injured;

    public SoccerCommandData Commands
    {
        get;
        private set;
    }

    public SoccerResponseData()
    {
        Commands = new SoccerCommandData();
    }

    override public void Reset()
    {
        ActivePlayer = null;

        ChangePossession = false;
        Goal = false;
        Assist = false;
        AdvancePitch = false;

        PlayerPerformance = 0;
        AdvanceTime = 0;

        Corner = false;
        Penalty = false;
        FreeKick = false;

        Contact = false;
        YellowCard = false;
        RedCard = false;
        Injured = false;

        Commands.Reset();
        base.Reset();
    }
}

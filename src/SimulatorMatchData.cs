/*
 * Holds the running state of one simulated match: the score, team data and shootout record, each
 * keyed by team ID. The constructor seeds every dictionary with both IDs, so callers such as
 * AutoSimulator can index and add to them at once; passing the same ID twice makes Dictionary.Add
 * throw. Play starts in regular time, with team 1 kicking off and holding the ball at midfield.
 */
using System.Collections.Generic;
using MatchSimulator;

public class SimulatorMatchData : BaseMatchData
{

    /// <summary>
    /// KickedPenalties counts the kicks of both teams together. TeamPenaltiesResults keeps each
    /// team's kick outcomes in order, and TeamPenaltiesGoal keeps their totals.
    /// </summary>
    public class FinalPenaltiesData
    {
        public int KickedPenalties = 0;
        public Dictionary<int, List<int>> TeamPenaltiesResults = new Dictionary<int, List<int>>();
        public Dictionary<int, int> TeamPenaltiesGoal = new Dictionary<int, int>();

    }
    public int Team1 { get; private set; }
    public int Team2 { get; private set; }

    public int KickoffTeam = -1;

    private Dictionary<int, int> teamGoals = new Dictionary<int, int>();
    /// <summary>
    /// Exposes the dictionary itself, so goals are changed in place rather than through a setter.
    /// </summary>
    public Dictionary<int, int> TeamGoals
    {
        get
        {
            return teamGoals;
        }
    }

    private Dictionary<int, SimulatorTeamData> teamsData = new Dictionary<int, SimulatorTeamData>();
    public Dictionary<int, SimulatorTeamData> TeamsData
    {
        get
        {
            return teamsData;
        }
    }

    public int BallPossession = -1;
    public FieldZone PitchPosition;

    public float MatchTime;

    // Pieces
    public int Penalty;
    public int FreeKick;
    public int Corner;
    public int PlayedActionsCount;

    public FinalPenaltiesData PenaltiesData = new FinalPenaltiesData();

    public SimulatorMatchData(int team1Id, SimulatorTeamData team1Data, int team2Id, SimulatorTeamData team2Data)
    {
        Status = StaticConf.MatchStatus.regular_time;
        Team1 = team1Id;
        Team2 = team2Id;

        KickoffTeam = Team1;
        BallPossession = team1Id;
        PitchPosition = FieldZone.Midfield;
        MatchTime = 0;

        teamGoals.Add(team1Id, 0);
        teamGoals.Add(team2Id, 0);

        teamsData.Add(team1Id, team1Data);
        teamsData.Add(team2Id, team2Data);

        PenaltiesData.TeamPenaltiesGoal.Add(team1Id, 0);
        PenaltiesData.TeamPenaltiesGoal.Add(team2Id, 0);

        PenaltiesData.TeamPenaltiesResults.Add(team1Id, new List<int>());
        PenaltiesData.TeamPenaltiesResults.Add(team2Id, new List<int>());

        PlayedActionsCount = 0;
    }
}

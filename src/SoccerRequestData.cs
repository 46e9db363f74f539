/*
 * Per-request input for the simulator: team IDs, team roles, pitch zone and match time. Reset
 * returns every field to its initial value (-1 for IDs, null teams, Midfield, false flags and time
 * 0) before the base reset, so one instance can be reused.
 */
using MatchSimulator;

public class SoccerRequestData : BaseRequestData
{
    public int Team1 = -1;
    public int Team2 = -1;

    public SimulatorTeamData MyTeam;
    public SimulatorTeamData AdversaryTeam;

    public SimulatorTeamData BallPossessionTeam;
    public SimulatorTeamData NotBallPossessionTeam;

    public bool ResetPenaltiesTeamFormation;

    public FieldZone PitchPosition;
    public bool TeamIsAttacking;
    public bool TeamIsDefending;
    public int ForcePlayer = -1;
	public float matchTime;

    public override void Reset()
    {
        Team1 = -1;
        Team2 = -1;

        MyTeam = null;
        AdversaryTeam = null;

        BallPossessionTeam = null;
        NotBallPossessionTeam = null;

        ResetPenaltiesTeamFormation = false;

        PitchPosition = FieldZone.Midfield;
        TeamIsAttacking = false;
        TeamIsDefending = false;
        ForcePlayer = -1;
		matchTime = 0.0f;

        base.Reset();
    }
}

/// <summary>
/// Runs one training action for the first actor, then ends.
/// </summary>
public class TrainingDirector : MatchSimulator.IDirectorBehaviour
{

	public static MatchSimulator.IDirectorBehaviour Create()
	{
		return new TrainingDirector();
	}

	/// <summary>
	/// Check if the simulator was well configured. Always returns true.
	/// </summary>
	/// <param name="self">the director evoking this method.</param>
	/// <param name="actors">the <list type="MatchSimulator.Actor">list</see> of active <see cref="MatchSimulator.Actor"/> in the simulation.</param>
	public bool CheckConfiguration(MatchSimulator.Director self, System.Collections.Generic.List<MatchSimulator.Actor> actors)
	{
		return true;
	}

	/// <summary>
	/// Creates and initializes data of a new match.
	/// </summary>
	/// <param name="matchData">Match data.</param>
	/// <param name="actors">Actors.</param>
	public void CreateMatchData(out MatchSimulator.BaseMatchData matchData, System.Collections.Generic.List<MatchSimulator.Actor> actors)
	{
		//Only the team1 is needed for the training director.
		matchData = new SimulatorMatchData(actors[0].ID, (SimulatorTeamData)actors[0].ActorData, 0, null);
		//Set first the match status
		matchData.Status = StaticConf.MatchStatus.warm_up;
	}

	public void CreateSimulationData(out MatchSimulator.SimulationData simulationData, System.Collections.Generic.List<MatchSimulator.Actor> actors)
	{
		simulationData = new MatchSimulator.SimulationData(new SoccerRequestData(), new SoccerResponseData());
	}

	/// <summary>
	/// Begins the simulation.
	/// </summary>
	/// <param name="self">Self.</param>
	/// <param name="actors">Actors.</param>
	public void BeginSimulation(MatchSimulator.Director self, System.Collections.Generic.List<MatchSimulator.Actor> actors)
	{
	}

	/// <summary>
	/// Continues the simulation.
	/// As soon as the simulator begins it directly continues.
	/// Just restart precedent actions and create the next action.
	/// </summary>
	/// <returns>The simulation.</returns>
	/// <param name="self">Self.</param>
	/// <param name="data">Data.</param>
	/// <param name="actors">Actors.</param>
	/// <param name="simulationData">Simulation data.</param>
	public MatchSimulator.SimulatorError ContinueSimulation(MatchSimulator.Director self, MatchSimulator.BaseMatchData data, System.Collections.Generic.List<MatchSimulator.Actor> actors, ref MatchSimulator.SimulationData simulationData)
	{
		SimulatorMatchData soccerMatchData = (SimulatorMatchData)data;
		SoccerRequestData soccerRequestData = (SoccerRequestData)simulationData.RequestData;

		simulationData.Reset();

		int currentMatchStatus = soccerMatchData.Status;
		// The status goes from warm_up to playable regular time once. Any other status leads to
		// final_time and no more actions.
		int nextMatchStatus = currentMatchStatus == StaticConf.MatchStatus.warm_up ? StaticConf.MatchStatus.regular_time : StaticConf.MatchStatus.final_time;
		bool playable = currentMatchStatus == StaticConf.MatchStatus.warm_up ? true : false;

		if (playable)
		{
			soccerMatchData.Status = nextMatchStatus;

			int idPickPhase =  MatchSimulator.StaticConf.ID.Phase.common_training;
			// The phase id also serves as the phase uid here.
			int phaseUID = MatchSimulator.StaticConf.ID.Phase.common_training;
			int actorPick = actors[0].ID;
			// Choosing creature
			soccerRequestData.PhaseId = idPickPhase;
			soccerRequestData.PhaseUid = phaseUID;
			soccerRequestData.ActorId = actorPick;

			return MatchSimulator.SimulatorError.NoErrorExecute;
		}
		else
		{
			soccerMatchData.Status = nextMatchStatus;
			return MatchSimulator.SimulatorError.NoErrorResponse;
		}
	}

	//Not needed
	public void EndSimulation(MatchSimulator.Director self)
	{
	}

	/// <summary>
	/// Updates the data.
	/// Nothing is updated here.
	/// </summary>
	/// <param name="self">Self.</param>
	/// <param name="matchData">Match data.</param>
	/// <param name="simulationData">Simulation data.</param>
	public void UpdateData(MatchSimulator.Director self, ref MatchSimulator.BaseMatchData matchData, MatchSimulator.SimulationData simulationData)
	{
	}
}

/// <summary>
/// Each behaviour fills the response for its outcome. Every action except a failure advances match
/// time by 1.0, which keeps time on the whole-number thresholds.
/// </summary>
public class AdvancePitchOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
	/// <summary>
	/// Update the SimulationData given the callback event
	/// </summary>
	/// <returns>void.</returns>
	/// <param name="simulationData">the simulation data.</param>
	public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
	{
		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;
		responseData.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.advance_pitch;
		responseData.AdvancePitch = true;
		responseData.AdvanceTime = 1.0f;
	}
	public static MatchSimulator.IOutcomeBehaviour Create()
	{
		return new AdvancePitchOutcomeBehaviour();
	}
}

public class AssistOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
	/// <summary>
	/// Update the SimulationData given the callback event
	/// </summary>
	/// <returns>void.</returns>
	/// <param name="simulationData">the simulation data.</param>
	public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
	{
		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;
		responseData.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.goal;
		responseData.Goal = true;
		// Setting both Goal and Assist sends the response down the same goal branch in UpdateData.
		responseData.Assist = true;
		responseData.AdvanceTime = 1.0f;
	}
	public static MatchSimulator.IOutcomeBehaviour Create()
	{
		return new AssistOutcomeBehaviour();
	}
}

public class ChangePossessionOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
	/// <summary>
	/// Update the SimulationData given the callback event
	/// </summary>
	/// <returns>void.</returns>
	/// <param name="simulationData">the simulation data.</param>
	public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
	{
		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;
		responseData.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.change_possession;
		responseData.ChangePossession = true;
		responseData.AdvanceTime = 1.0f;
	}
	public static MatchSimulator.IOutcomeBehaviour Create()
	{
		return new ChangePossessionOutcomeBehaviour();
	}
}

public class ContactOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
	/// <summary>
	/// Update the SimulationData given the callback event
	/// </summary>
	/// <returns>void.</returns>
	/// <param name="simulationData">the simulation data.</param>
	public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
	{
		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;
		responseData.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.contact;
		responseData.Contact = true;
		responseData.AdvanceTime = 1.0f;
	}

	public static MatchSimulator.IOutcomeBehaviour Create()
	{
		return new ContactOutcomeBehaviour();
	}
}

public class CornerOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
	/// <summary>
	/// Update the SimulationData given the callback event
	/// </summary>
	/// <returns>void.</returns>
	/// <param name="simulationData">the simulation data.</param>
	public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
	{
		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;
		responseData.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.corner;
		responseData.Corner = true;
		responseData.AdvanceTime = 1.0f;
	}
	public static MatchSimulator.IOutcomeBehaviour Create()
	{
		return new CornerOutcomeBehaviour();
	}
}

public class FailureOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
	/// <summary>
	/// Update the SimulationData given the callback event. No changes.
	/// </summary>
	/// <returns>void.</returns>
	/// <param name="simulationData">the simulation data.</param>
	public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
	{
		// nothing to do
	}
	public static MatchSimulator.IOutcomeBehaviour Create()
	{
		return new FailureOutcomeBehaviour();
	}
}

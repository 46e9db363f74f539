using MatchSimulator;
using System;
using System.Collections.Generic;
using StaticConf;

/// <summary>
/// Simple CPU player behaviour.
/// </summary>
public class SimpleCPUPlayerBehaviour : IActorBehaviour, ISoccerPlayerBehaviour
{
	/// <summary>
	/// Set in BeginSimulation; every other method assumes it has run first.
	/// </summary>
	private SimulatorPlayerData playerData;

	/// <summary>
	/// Creates the specific behaviour
	/// </summary>
	public static IActorBehaviour Create ()
	{
		return new SimpleCPUPlayerBehaviour ();
	}

	/// <summary>
	/// Bind a callback for every command with specific player behaviour
	/// </summary>
	/// <param name="commands">List of all commands used by a generic ISoccerPlayerBehaviour</param>
	public void Bind (Dictionary<string, BCMD> commands)
	{
		commands.Add ("get_play_chance", new Cmd_GetPlayChance (this));
		commands.Add ("increment_inactivity", new Cmd_IncrementInactivity (this));
	}

	/// <summary>
	/// Called by an Actor when it is registered with this behavior. 
	/// the default behaviours have no notification.
	/// </summary>
	/// <param name="onBehaviourNotify">action to execute to notify something.</param>
	public void BindNotifyCallback (Action<ActorBehaviourNotify> onBehaviourNotify)
	{
	}

	/// <summary>
	/// Players associated with an actor is set in simulation
	/// </summary>
	/// <param name="self">actor reference.</param>
	public void BeginSimulation (Actor self)
	{

		playerData = (SimulatorPlayerData)self.ActorData;
		playerData.Inactivity = 0;
	}

	/// <summary>
	/// End simulation
	/// </summary>
	/// <param name="self">actor reference.</param>
	public void EndSimulation (Actor self)
	{
	}

	/// <summary>
	/// This function fills the response with the active player, after that, the execute is passed to phase
	/// </summary>
	/// <param name="self">Actor.</param>
	/// <param name="simulationData">Simulation data.</param>
	public void Execute (Actor self, SimulationData simulationData)
	{

		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;
		responseData.ActorId = self.ID;
		responseData.ActivePlayer = (SimulatorPlayerData)self.ActorData;

		Phase phase = self.Phases [simulationData.RequestData.PhaseId];
		// The phase must have the Inactivity prop, since GetProp throws on a missing key; a
		// positive value resets this player's wait.
		if ((float)phase.GetProp (PhaseCustomProp.Inactivity) > 0)
			playerData.Inactivity = 0;

		IPhaseBehaviour phaseBehaviour = self.PhaseBehaviours [simulationData.RequestData.PhaseId];
		phase.Execute (self.Response, phaseBehaviour, simulationData);
	}

	/// <summary>
	/// Updates the after phase execution
	/// </summary>
	/// <param name="self">Actor data.</param>
	/// <param name="simulationData">Simulation data.</param>
	public void UpdateData (Actor self, SimulationData simulationData)
	{
		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;
		if (responseData.YellowCard)
			playerData.YellowCard++;
		// A red card here clears the yellow cards counted before it.
		if (responseData.RedCard) {
			playerData.YellowCard = 0;
			playerData.RedCard++;
		}
	}

	/// <summary>
	/// Command: Gets the play chance 
	/// </summary>
	/// <returns>The play chance.</returns>
	/// <param name="once">If set to <c>true</c> this player is able to answer at most one phase per simulation</param> 
	public float GetPlayChance (bool once, int phaseId)
	{
		// A negative chance marks the player as neutral, so the team drawer gives it an equal
		// share of what other players leave unclaimed.
		return -1;
	}

	/// <summary>
	/// Command: Increments the actor inactivity.
	/// </summary>
	/// <param name="inactivity">Amount of time waiting that an actor does nothing.</param>
	public void IncrementInactivity (float inactivity, float matchTime)
	{
		playerData.Inactivity += inactivity;
	}

	public void ResetPlayedPhases ()
	{
		
	}
}

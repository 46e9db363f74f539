using System;
using System.Collections.Generic;
using MatchSimulator;
using MatchDataConverter;
using StaticConf;


/// <summary>
/// Training human player behaviour.
/// </summary>
public class TrainingHumanPlayerBehaviour : IActorBehaviour, ISoccerPlayerBehaviour
{


	public static IActorBehaviour Create()
	{
		return new TrainingHumanPlayerBehaviour();
	}
	public void Bind( Dictionary<string, BCMD> commands)
	{
	}
	public void BindNotifyCallback( Action<ActorBehaviourNotify> onBehaviourNotify)
	{
	}
	public void BeginSimulation( Actor self)
	{
	}
	public void EndSimulation( Actor self)
	{
	}
	
	public void Execute( Actor self, SimulationData simulationData)
	{
		SoccerResponseData responseData = ( SoccerResponseData)simulationData.ResponseData;

		responseData.ActorId = self.ID;
		responseData.ActivePlayer = ( SimulatorPlayerData) self.ActorData;

		Phase phase = self.Phases[ simulationData.RequestData.PhaseId];
		IPhaseBehaviour phaseBehaviour = self.PhaseBehaviours[ simulationData.RequestData.PhaseId];
		phase.Execute( self.Response, phaseBehaviour, simulationData);
	} 
	public void UpdateData( Actor self, SimulationData simulationData)
	{
        
	}
	/// <summary>
	/// Command: Gets the play chance 
	/// </summary>
	/// <returns>The play chance.</returns>
	/// <param name="once">If set to <c>true</c> this player is able to answer at most one phase per simulation</param> 
	public float GetPlayChance( bool once, int phaseId)
	{
        // A constant full chance, so a training player always looks available.
        return 100;
	}
	/// <summary>
	/// Command: Increments the actor inactivity.
	/// </summary>
	/// <param name="inactivity">Amount of time waiting that an actor does nothing.</param>
	public void IncrementInactivity( float inactivity, float matchTime)
	{

	}
	public void ResetPlayedPhases()
	{

	}
}

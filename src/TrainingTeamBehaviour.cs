/*
 * Passes every request straight to the team's first actor, with no chance-based choice and no
 * state of its own.
 */
using MatchSimulator;
using System;
using System.Collections.Generic;


// team behaviour
public class TrainingTeamBehaviour : IActorBehaviour
{	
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
        // Self.Actors must hold at least one actor, or indexing throws
        // ArgumentOutOfRangeException.
        Actor player = self.Actors[ 0];
        player.Execute( self.Response, simulationData);
    } 
	public void UpdateData( Actor self, SimulationData simulationData)
	{

	}
    public static IActorBehaviour Create()
    {
        return new TrainingTeamBehaviour();
    }
}

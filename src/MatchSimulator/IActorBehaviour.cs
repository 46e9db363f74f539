/*
 * Contract for an actor's simulation behaviour: it binds named commands and a notify callback,
 * receives begin and end calls, and executes or updates against simulation data.
 */
using System;
using System.Collections.Generic;

namespace MatchSimulator
{
	public interface IActorBehaviour
	{
		void Bind(Dictionary<string, BCMD> commands);
		void BindNotifyCallback(Action<ActorBehaviourNotify> onBehaviourNotify);
		void BeginSimulation(Actor self);
		void EndSimulation(Actor self);
		void Execute(Actor self, SimulationData simulationData);
		void UpdateData(Actor self, SimulationData simulationData);
	}	
}

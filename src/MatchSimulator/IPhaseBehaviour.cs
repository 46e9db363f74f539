/*
 * Phase behaviour that executes and answers through a SimulationData callback.
 */
using System;

namespace MatchSimulator
{
	public interface IPhaseBehaviour
	{
		void Execute(Phase self, Action<SimulationData> responseCallback, SimulationData simulationData);
	}
}

/*
 * Director contract for a simulation: validate actors, build match and simulation data through out
 * parameters, then begin, continue, update and end. ContinueSimulation may replace the simulation
 * data through ref and reports a SimulatorError.
 */
using System.Collections.Generic;

namespace MatchSimulator
{
	public interface IDirectorBehaviour
	{
		bool					CheckConfiguration(Director self, List<Actor> actors);
		void					CreateMatchData(out BaseMatchData matchData, List<Actor> actors);
		void					CreateSimulationData(out SimulationData simulationData, List<Actor> actors);
		void					BeginSimulation(Director self, List<Actor> actors);
		SimulatorError			ContinueSimulation(Director self, BaseMatchData matchData, List<Actor> actors, ref SimulationData simulationData);
		void					EndSimulation(Director self);
		void					UpdateData(Director self, ref BaseMatchData matchData, SimulationData simulationData);
	}
}

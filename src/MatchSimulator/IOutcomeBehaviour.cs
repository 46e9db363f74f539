namespace MatchSimulator
{
	/// <summary>
	/// Outcome behaviour.
	/// </summary>
	public interface IOutcomeBehaviour
	{
		/// <summary>
		/// Applies an outcome to the simulation data.
		/// </summary>
		void				UpdateSimulationData(SimulationData simulationData);
	}
}

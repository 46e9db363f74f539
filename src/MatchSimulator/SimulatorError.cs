/*
 * Simulator results; zero means no error on execute, and busy or not-started are errors.
 */
namespace MatchSimulator
{
	public enum SimulatorError
	{
		NoErrorExecute = 0,
		NoErrorResponse,
		ErrorBusy,
		ErrorNotYetStarted
	}
}

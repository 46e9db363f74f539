using System;

namespace MatchSimulator
{
	/// <summary>
	/// Turns the human's pacing (0.4 slow, 0.7 normal, 1 fast, as InGamePacing offers) into the
	/// values the match uses; each grows in step with the pacing.
	/// </summary>
	public static class MatchDataUtils
	{
		/// <summary>
		/// The energy rate per unit of match time: 2 at full pacing.
		/// </summary>
		public static float GetPacingEnergyConsumptionMultiplier (float pacing)
		{
			return pacing * 2f;
		}

		/// <summary>
		/// The base chance, in percent, that the human plays a phase: 10 at full pacing.
		/// </summary>
		public static float GetPacingSimulatorMultiplier (float pacing)
		{
			return pacing * 10f;
		}

		/// <summary>
		/// The most actions the human plays in regular time: 10 at full pacing.
		/// </summary>
		public static int GetNumActionsByPacing (float pacing)
		{
			return (int)Math.Round (pacing * 10f);
		}
	}
}

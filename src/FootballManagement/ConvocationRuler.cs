using System.Collections.Generic;

namespace FootballManagement
{
	/// <summary>
	/// Decides whether a player can be called up by a team for a match. A suspension in the
	/// match's confederation or an injury rules him out; so does very low energy or, when the coach
	/// relation is checked, a very poor relation with the coach (human players only). Low energy or a poor relation
	/// above those limits leaves him on the bench.
	/// </summary>
	public static class ConvocationRuler
	{
		public const float MinEnergyToPlay = 10f;
		public const float MinEnergyToStart = 30f;
		public const float MinCoachRelationToPlay = 10f;
		public const float MinCoachRelationToStart = 25f;

		public static PlayerConvocability GetPlayerConvocability(Player player, Team team, Match match,
			out List<PlayerUnconvocabilityReason> unconvocabilityReasons, out List<PlayerReserveReason> reserveReasons)
		{
			return GetPlayerConvocability(player, team, match.convocationCoachMode, match.convocationEnergyMode,
				match.competition.Competition.ConfederationId, out unconvocabilityReasons, out reserveReasons);
		}

		public static PlayerConvocability GetPlayerConvocability(Player player, Team team,
			ConvocationCoachMode coachMode, ConvocationEnergyMode energyMode, int confederationId,
			out List<PlayerUnconvocabilityReason> unconvocabilityReasons, out List<PlayerReserveReason> reserveReasons)
		{
			unconvocabilityReasons = new List<PlayerUnconvocabilityReason>();
			reserveReasons = new List<PlayerReserveReason>();

			// Sanctions, injuries, energy and coach relations are kept for human players only
			// (Scheduling heals and counts down the main player's alone); CPU players always play.
			if (player.Data.Type == PlayerType.CPU)
			{
				return PlayerConvocability.ConvocableRegular;
			}

			PlayerStats stats = player.Data.Stats;

			if (player.Data.GetConfederationSanction(confederationId).disqualifications > 0)
			{
				unconvocabilityReasons.Add(PlayerUnconvocabilityReason.UnconvocableForDiscqualification);
			}

			if (stats.injuryLevel > 0)
			{
				unconvocabilityReasons.Add(PlayerUnconvocabilityReason.UnconvocableInjuried);
			}

			if (energyMode == ConvocationEnergyMode.CheckEnergy)
			{
				if (stats.energy < MinEnergyToPlay)
				{
					unconvocabilityReasons.Add(PlayerUnconvocabilityReason.UnconvocableLowEnergy);
				}
				else if (stats.energy < MinEnergyToStart)
				{
					reserveReasons.Add(PlayerReserveReason.LowEnergy);
				}
			}

			if (coachMode == ConvocationCoachMode.CheckCoachRelation)
			{
				PlayerContract contract = player.GetContractByContractorID(team.Data.CompleteId);
				if (contract != null)
				{
					float relation = contract.Data.relation;
					if (relation < MinCoachRelationToPlay)
					{
						unconvocabilityReasons.Add(PlayerUnconvocabilityReason.UnconvocableLowCoachRelation);
					}
					else if (relation < MinCoachRelationToStart)
					{
						reserveReasons.Add(PlayerReserveReason.LowCoachRelation);
					}
				}
			}

			if (unconvocabilityReasons.Count > 0)
			{
				return PlayerConvocability.Unconvocable;
			}
			if (reserveReasons.Count > 0)
			{
				return PlayerConvocability.ConvocableReserve;
			}
			return PlayerConvocability.ConvocableRegular;
		}
	}
}

using System.Collections.Generic;

namespace FootballManagement
{
	/// <summary>
	/// Picks a team's line-up for a match: eleven starters in a 4-4-2 (one goalkeeper, four
	/// defenders, four central players, two attackers) and up to seven substitutes. Players who
	/// cannot be called up are left out; those only fit for the bench start there. Within a role
	/// the best players (highest average football skill) start; an empty place is filled by the
	/// best regular player left of any role.
	/// </summary>
	public static class FormationGenerator
	{
		public const int NumGoalkeepers = 1;
		public const int NumDefenders = 4;
		public const int NumCentrals = 4;
		public const int NumAttackers = 2;
		public const int NumStarters = 11;
		public const int MaxSubstitutes = 7;

		/// <summary>
		/// The line-up the match would have now; nothing is recorded.
		/// </summary>
		public static List<PlayerInMatch> PreviewTeamFormation(Match match, Team team)
		{
			return BuildFormation(match, team, FormationGenerationMode.FormationPreview);
		}

		/// <summary>
		/// The final line-up; each player's contract with the team counts the call-up, or resets
		/// its streak when he is left out.
		/// </summary>
		public static List<PlayerInMatch> GenerateTeamFormation(Match match, Team team)
		{
			return BuildFormation(match, team, FormationGenerationMode.ActualFormationGeneration);
		}

		private static List<PlayerInMatch> BuildFormation(Match match, Team team, FormationGenerationMode mode)
		{
			List<Player> regulars = new List<Player>();
			List<Player> reserves = new List<Player>();
			List<Player> teamPlayers = team.Players;
			for (int i = 0; i < teamPlayers.Count; i++)
			{
				List<PlayerUnconvocabilityReason> unconvocabilityReasons;
				List<PlayerReserveReason> reserveReasons;
				PlayerConvocability convocability = ConvocationRuler.GetPlayerConvocability(teamPlayers[i], team, match, out unconvocabilityReasons, out reserveReasons);
				if (convocability == PlayerConvocability.ConvocableRegular)
				{
					regulars.Add(teamPlayers[i]);
				}
				else if (convocability == PlayerConvocability.ConvocableReserve)
				{
					reserves.Add(teamPlayers[i]);
				}
			}
			regulars.Sort(BestFirst);
			reserves.Sort(BestFirst);

			List<Player> starters = new List<Player>();
			TakeRole(regulars, starters, PlayerMacroRole.Goalkeeper, NumGoalkeepers);
			TakeRole(regulars, starters, PlayerMacroRole.Defender, NumDefenders);
			TakeRole(regulars, starters, PlayerMacroRole.Central, NumCentrals);
			TakeRole(regulars, starters, PlayerMacroRole.Attacker, NumAttackers);
			while (starters.Count < NumStarters && regulars.Count > 0)
			{
				starters.Add(regulars[0]);
				regulars.RemoveAt(0);
			}

			List<Player> substitutes = new List<Player>(regulars);
			substitutes.AddRange(reserves);
			if (substitutes.Count > MaxSubstitutes)
			{
				substitutes.RemoveRange(MaxSubstitutes, substitutes.Count - MaxSubstitutes);
			}

			List<PlayerInMatch> formation = new List<PlayerInMatch>();
			for (int i = 0; i < starters.Count; i++)
			{
				formation.Add(new PlayerInMatch(starters[i], starters[i].Data.ShirtNum, starters[i].Data.Role, false));
			}
			for (int i = 0; i < substitutes.Count; i++)
			{
				formation.Add(new PlayerInMatch(substitutes[i], substitutes[i].Data.ShirtNum, substitutes[i].Data.Role, true));
			}

			if (mode == FormationGenerationMode.ActualFormationGeneration)
			{
				for (int i = 0; i < teamPlayers.Count; i++)
				{
					PlayerContract contract = teamPlayers[i].GetContractByContractorID(team.Data.CompleteId);
					if (contract == null)
					{
						continue;
					}
					if (starters.Contains(teamPlayers[i]) || substitutes.Contains(teamPlayers[i]))
					{
						contract.Convocated();
					}
					else
					{
						contract.NotConvocated();
					}
				}
			}
			return formation;
		}

		private static void TakeRole(List<Player> candidates, List<Player> starters, PlayerMacroRole role, int count)
		{
			int taken = 0;
			for (int i = 0; i < candidates.Count && taken < count; )
			{
				if (candidates[i].Data.Role == role)
				{
					starters.Add(candidates[i]);
					candidates.RemoveAt(i);
					taken++;
				}
				else
				{
					i++;
				}
			}
		}

		private static int BestFirst(Player p1, Player p2)
		{
			return p2.Data.FootballSkills.AverageValue.CompareTo(p1.Data.FootballSkills.AverageValue);
		}
	}
}

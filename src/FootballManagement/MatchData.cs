using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	/// <summary> Datos de un partido en simulación. </summary>
	public struct MatchData
	{
		/// <summary>
		/// A snapshot of one match. open means the match has not finished, and the result is only
		/// read once it is closed.
		/// </summary>
		public bool open; //!< Abierto, si no lo esta el partido es historico.
		public TeamId homeTeamId; // El id del equipo que juega en casa.
		public TeamId awayTeamId;
		public int goalsHomeTeam;
		public int goalsAwayTeam;
		
		public int penaltyGoalsHomeTeam; //!< Penaltys marcados por el equipo de casa.
		public int penaltyGoalsAwayTeam;

		public bool extraTime;
		
		public WeekOfYear calendarTime; //!< Fecha del partido.
		public int gameTime;
		public CompetitionLeg leg;

		/// <summary>
		/// Goals decide first, then penalties. When the match is open or level after penalties,
		/// this returns the empty TeamId(0,0).
		/// </summary>
		public TeamId WinnerId
		{
			get
			{
				// Gives the same empty TeamId as for a tie, so callers cannot tell the two cases
				// apart from this value.
				if (open) return new TeamId(0, 0); // TeamId vacio que sirve para invalida, no tiene team.id valido
				
				if (goalsHomeTeam > goalsAwayTeam) return homeTeamId;
				else if (goalsHomeTeam < goalsAwayTeam) return awayTeamId;
				if (penaltyGoalsHomeTeam > penaltyGoalsAwayTeam) return homeTeamId;
				else if (penaltyGoalsHomeTeam < penaltyGoalsAwayTeam) return awayTeamId;

				return new TeamId(0, 0); // TEAM VACIO << Solo pasa si esta empatado y todavía no se han hecho los penaltys, entonces no hay ganador!
			}
		}

		/// <summary>
		/// Mirrors WinnerId and returns the empty TeamId in the same cases.
		/// </summary>
		public TeamId LooserId
		{
			get
			{
				if (open) return new TeamId(0, 0); // TeamId vacio que sirve para invalida, no tiene team.id valido
				
				if (goalsHomeTeam > goalsAwayTeam) return awayTeamId;
				else if (goalsHomeTeam < goalsAwayTeam) return homeTeamId;
				if (penaltyGoalsHomeTeam > penaltyGoalsAwayTeam) return awayTeamId;
				else if (penaltyGoalsHomeTeam < penaltyGoalsAwayTeam) return homeTeamId;
				
				return new TeamId(0, 0); // TEAM VACIO << Solo pasa si esta empatado y todavía no se han hecho los penaltys, entonces no hay ganador!
			}
		}
		
		/// <summary> Para saber si alguno de los equipos proporcionados juega el partido. </summary>
		public bool AnyOfTeamsPlaysIt(List<TeamId> teamsIds)
		{
			// Checks each team with List.Contains, so the time grows with the list size.
			return teamsIds.Contains(homeTeamId) || teamsIds.Contains(awayTeamId);
		}

		public bool AnyOfTeamsPlaysIt(TeamId teamsIds)
		{
			return teamsIds == homeTeamId || teamsIds == awayTeamId;
		}

		/// <summary> Resultado del partido para el equipo de casa. </summary>
		public TeamMatchResult HomeTeamMatchResult
		{
			get
			{
				// An open or unresolved match reports Draw for both sides.
				if (WinnerId == homeTeamId) return TeamMatchResult.Won;
				else if (WinnerId == awayTeamId) return TeamMatchResult.Lost;
				else return TeamMatchResult.Draw;
			}
		}
		
		/// <summary> Resultado del partido para el equipo de fuera. </summary>
		public TeamMatchResult AwayTeamMatchResult
		{
			get
			{
				if (WinnerId == awayTeamId) return TeamMatchResult.Won;
				else if (WinnerId == homeTeamId) return TeamMatchResult.Lost;
				else return TeamMatchResult.Draw;
			}
		}
		
		public bool didSetInadequateSkill;
		public PlayerData.PlayerFootballSkill? inadequateSkill;
	}
}

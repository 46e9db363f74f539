/*
 * Bundles one match with its two sides. Each side is a MatchInPlayTeamData built from the team
 * looked up by id and that team's list of called-up players. StartPlaying marks the match and both
 * sides as in play. Every lookup method tests the home side first, returns it when both sides
 * qualify, and returns null when neither does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	public class MatchInPlayManagementData
	{
		public readonly Match match;
		private MatchInPlayTeamData homeTeamData;
		private MatchInPlayTeamData awayTeamData;
		private bool isInPlay;
		
		public MatchInPlayManagementData(Match nMatch, List<PlayerInMatch> nHomePlayers, List<PlayerInMatch> nAwayPlayers)
		{
			ManagementDataManager masterCtrl = ManagementDataManager.GetInstance();
			
			match = nMatch;
			Team homeTeam = masterCtrl.GetTeamById(match.matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			Team awayTeam = masterCtrl.GetTeamById(match.matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset);

			homeTeamData = new MatchInPlayTeamData(homeTeam, nHomePlayers, true);
			awayTeamData = new MatchInPlayTeamData(awayTeam, nAwayPlayers, false);
		}
		
		public bool IsInPlay
		{
			get { return isInPlay; }
		}
		
		public MatchInPlayTeamData HomeTeamData
		{
			get { return homeTeamData; }
		}
		
		public MatchInPlayTeamData AwayTeamData
		{
			get { return awayTeamData; }
		}

		public void SetActive()
		{
		}

		public void StartPlaying()
		{
			isInPlay = true;
			homeTeamData.StartPlaying();
			awayTeamData.StartPlaying();
		}
		
		/// <summary>
		/// Checks each full team roster through Team, while the Convocated variants below check
		/// only the players called up for this match.
		/// </summary>
		public MatchInPlayTeamData TeamWithPlayerOfType(PlayerType type)
		{
			if(homeTeamData.Team.PlayerOfTypePlaysHere(type))
				return homeTeamData;
			else if(awayTeamData.Team.PlayerOfTypePlaysHere(type))
				return awayTeamData;
			
			return null;
		}
		
		public MatchInPlayTeamData TeamWithConvocatedPlayerOfType(PlayerType type)
		{
			if(homeTeamData.GetPlayersByType(type).Count > 0)
				return homeTeamData;
			else if(awayTeamData.GetPlayersByType(type).Count > 0)
				return awayTeamData;
			
			return null;
		}
		
		/// <summary>
		/// Returns the first side with no called-up player of the type, so home is returned even
		/// when away also has none.
		/// </summary>
		public MatchInPlayTeamData TeamWithoutConvocatedPlayerOfType(PlayerType type)
		{
			if(homeTeamData.GetPlayersByType(type).Count == 0)
				return homeTeamData;
			else if(awayTeamData.GetPlayersByType(type).Count == 0)
				return awayTeamData;
			
			return null;
		}
		
		public MatchInPlayTeamData TeamPlayerPlaysIn(Player player)
		{
			if(homeTeamData.Team.PlayerPlaysHere(player))
				return homeTeamData;
			if(awayTeamData.Team.PlayerPlaysHere(player))
				return awayTeamData;
			
			return null;
		}
		
		public MatchInPlayTeamData TeamPlayerIsConvocatedIn(Player player)
		{
			if(homeTeamData.GetConvocatedPlayer(player.Data.HashCode) != null)
				return homeTeamData;
			if(awayTeamData.GetConvocatedPlayer(player.Data.HashCode) != null)
				return awayTeamData;
			
			return null;
		}
		
		/// <summary>
		/// Finds the side through the roster lookup, so the player must belong to one of the two
		/// teams.
		/// </summary>
		public PlayerInMatch GetConvocatedPlayer(Player player)
		{
			return TeamPlayerPlaysIn(player).GetConvocatedPlayer(player);
		}
		
		/// <summary>
		/// The side is found from the roster and its id is compared with the home team id. Any
		/// other id gets the away result.
		/// </summary>
		public TeamMatchResult GetPlayerResult(Player player)
		{
			MatchInPlayTeamData teamData = TeamPlayerPlaysIn(player);
			Team team = teamData.Team;
			
			if(match.matchData.homeTeamId == team.Data.CompleteId)
				return match.matchData.HomeTeamMatchResult;
			else
				return match.matchData.AwayTeamMatchResult;
		}
	}
}

/*
 * Holds one side of a match: its Team and the list of PlayerInMatch entries called up, each with
 * an in-match Status and Role. Most members are filters that scan this list and return a new list.
 * Players are identified by Data.HashCode throughout. The two Send...AndRandomReplaceRole methods
 * perform substitutions: each moves one player and picks a random counterpart from a chain of ever
 * wider candidate lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	public class MatchInPlayTeamData
    {
		private Team team;
		/// <summary>
		/// Holds the same list object the caller passed in, not a copy. RedefinePlayers swaps in a
		/// different list.
		/// </summary>
		private List<PlayerInMatch> players;
		/// <summary>
		/// Set only by StartPlaying; nothing here clears it.
		/// </summary>
		private bool isPlaying;
		private bool isHomeTeam;
		
		public MatchInPlayTeamData(Team team, List<PlayerInMatch> players, bool isHomeTeam)
		{
			this.team = team;
			this.players = players;
			this.isHomeTeam = isHomeTeam;
		}
		
		public bool IsPlaying
		{
			get { return isPlaying; }
		}
		
		public bool IsHomeTeam
		{
			get { return isHomeTeam; }
		}
		
		public Team Team
		{
			get { return team; }
		}
		
		public void StartPlaying()
		{
			isPlaying = true;
		}
		
		/// <summary>
		/// Replaces the list reference, so later queries and substitutions work on the new list.
		/// </summary>
		public void RedefinePlayers(List<PlayerInMatch> players)
		{
			this.players = players;
		}
		
		public List<PlayerInMatch> Players
		{
			// Returns a copy, so adding or removing entries does not change the convocated list.
			// The PlayerInMatch objects inside are shared.
			get { return new List<PlayerInMatch>(players); }
		}
		
		public List<Player> UnconvocatedPlayers
		{
			// Team roster players with no entry in the convocated list, matched by HashCode.
			get
			{
				List<Player> unconvocatedPlayers = new List<Player>();
				for(int a = 0; a < team.Players.Count; a++)
				{
					Player player = team.Players[a];
					if(!PlayerIsConvocated(player))
						unconvocatedPlayers.Add(player);
				}
				
				return unconvocatedPlayers;
			}
		}
		
		public List<PlayerInMatch> PlayersOnBench
		{
			// Counts expelled and substituted players as on the bench, along with those benched
			// from the start.
			get
			{
				List<PlayerInMatch> playersOnBench = new List<PlayerInMatch>();
				for(int a = 0; a < players.Count; a++)
				{
					PlayerInMatch player = players[a];
					if(player.Status == PlayerStatusInMatch.BenchedFromStart || player.Status == PlayerStatusInMatch.Expelled || player.Status == PlayerStatusInMatch.BenchedForSubstitution)
						playersOnBench.Add(player);
				}
				
				return playersOnBench;
			}
		}
		
		public List<PlayerInMatch> PlayersOnField
		{
			get
			{
				List<PlayerInMatch> playersOnField = new List<PlayerInMatch>();
				for(int a = 0; a < players.Count; a++)
				{
					PlayerInMatch player = players[a];
					if(player.Status == PlayerStatusInMatch.Playing)
						playersOnField.Add(player);
				}
				
				return playersOnField;
			}
		}
		
		/// <summary>
		/// Each filter builds a fresh list on every call, in the order of the convocated list. An
		/// empty result is an empty list, never null.
		/// </summary>
		public List<PlayerInMatch> GetPlayersWithStatus(PlayerStatusInMatch status)
		{
			List<PlayerInMatch> playersWithStatus = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(player.Status == status)
					playersWithStatus.Add(player);
			}
			
			return playersWithStatus;
		}
		
		public List<PlayerInMatch> GetPlayersWithRole(PlayerMacroRole role)
		{
			List<PlayerInMatch> playersWithRole = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(player.Role == role)
					playersWithRole.Add(player);
			}
			
			return playersWithRole;
		}
		
		public List<PlayerInMatch> GetPlayersWithStatusAndRole(PlayerStatusInMatch status, PlayerMacroRole role)
		{
			List<PlayerInMatch> playersWithStatus = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(player.Role == role && player.Status == status)
					playersWithStatus.Add(player);
			}
			
			return playersWithStatus;
		}
		
		public List<PlayerInMatch> GetPlayersWithRoleAndType(PlayerMacroRole role, PlayerType type)
		{
			List<PlayerInMatch> playersWithStatus = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(player.Role == role && player.Player.Data.Type == type)
					playersWithStatus.Add(player);
			}
			
			return playersWithStatus;
		}
		
		public List<PlayerInMatch> GetPlayersWithStatusRoleAndType(PlayerStatusInMatch status, PlayerMacroRole role, PlayerType type)
		{
			List<PlayerInMatch> playersWithStatusAndRole = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(player.Status == status && player.Role == role && player.Player.Data.Type == type)
					playersWithStatusAndRole.Add(player);
			}
			
			return playersWithStatusAndRole;
		}
		
		/// <summary>
		/// Roles and types are matched with Contains, so an empty roles or types list matches
		/// nothing.
		/// </summary>
		public List<PlayerInMatch> GetPlayersWithStatusAndRoles(PlayerStatusInMatch status, List<PlayerMacroRole> roles)
		{
			List<PlayerInMatch> playersWithStatus = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(player.Status == status && roles.Contains(player.Role))
					playersWithStatus.Add(player);
			}
			
			return playersWithStatus;
		}
		
		public List<PlayerInMatch> GetPlayersWithRolesAndTypes(List<PlayerMacroRole> roles, List<PlayerType> types)
		{
			List<PlayerInMatch> playersWithStatus = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(roles.Contains(player.Role) && types.Contains(player.Player.Data.Type))
					playersWithStatus.Add(player);
			}
			
			return playersWithStatus;
		}
		
		public List<PlayerInMatch> GetPlayersWithStatusRolesAndTypes(PlayerStatusInMatch status, List<PlayerMacroRole> roles, List<PlayerType> types)
		{
			List<PlayerInMatch> playersWithStatusAndRole = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(player.Status == status && roles.Contains(player.Role) && types.Contains(player.Player.Data.Type))
					playersWithStatusAndRole.Add(player);
			}
			
			return playersWithStatusAndRole;
		}
		
		/// <summary>
		/// Ignores status, so it returns players on the field and on the bench alike.
		/// </summary>
		public List<PlayerInMatch> GetPlayersByType(PlayerType type)
		{
			List<PlayerInMatch> playersWithStatus = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(player.Player.Data.Type == type)
					playersWithStatus.Add(player);
			}
			
			return playersWithStatus;
		}
		
		public List<PlayerInMatch> GetPlayersWithStatusByType(PlayerStatusInMatch status, PlayerType type)
		{
			List<PlayerInMatch> playersWithStatus = new List<PlayerInMatch>();
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch player = players[a];
				if(player.Status == status && player.Player.Data.Type == type)
					playersWithStatus.Add(player);
			}
			
			return playersWithStatus;
		}
		
		public PlayerInMatch GetConvocatedPlayer(Player player)
		{
			return GetConvocatedPlayer(player.Data.HashCode);
		}
		
		/// <summary>
		/// A linear search that returns the first entry with this HashCode, or null when none has
		/// it.
		/// </summary>
		public PlayerInMatch GetConvocatedPlayer(int playerId)
		{
			for(int a = 0; a < players.Count; a++)
			{
				if(players[a].Player.Data.HashCode == playerId)
					return players[a];
			}
			
			return null;
		}
		
		/// <summary>
		/// Toggles each player between bench and field separately. Nothing checks that they are on
		/// opposite sides, so two players on the same side both flip.
		/// </summary>
		public void SwitchPlayers(int playerId1, int playerId2)
		{
			PlayerInMatch player1 = GetConvocatedPlayer(playerId1);
			PlayerInMatch player2 = GetConvocatedPlayer(playerId2);
			
			player1.SwitchOnBenchOrField();
			player2.SwitchOnBenchOrField();
		}
		
		/// <summary>
		/// Only players with status BenchedFromStart who have health to play and energy above 0 are
		/// candidates, so players already substituted out cannot return. Same-role candidates are
		/// preferred, and any role is tried only when none exists. The outgoing player is benched
		/// even without a candidate, which leaves the side one short. Example: with two eligible
		/// same-role players, Random.Range(0, 2) picks index 0 or 1, since the upper bound is
		/// exclusive.
		/// </summary>
		public void SendPlayerToBenchAndRandomReplaceRole(int playerId, SubstitutionReason reason = SubstitutionReason.Unknown)
		{
			PlayerInMatch playerToSendToBench = GetConvocatedPlayer(playerId);

			// Devo selezionare i player presenti nel bench con lo stesso ruolo di questo e con almeno un po' di energia
			List<PlayerInMatch> benchedPlayers = new List<PlayerInMatch>();
			List<PlayerInMatch> playersInRoleBenched = GetPlayersWithStatusAndRole(PlayerStatusInMatch.BenchedFromStart, playerToSendToBench.Role);
			for(int a = 0; a < playersInRoleBenched.Count; a++)
			{
				PlayerInMatch benchedPlayer = playersInRoleBenched[a];
				if(benchedPlayer.Player.Data.HasHealthToPlay)
				{
					if(benchedPlayer.Player.Data.Stats.energy > 0.0f)
					{
						benchedPlayers.Add(benchedPlayer);
					}
				}
			}

			// Cerco tra tutti i giocatori in panchina in cerca di uno che abbia come ruolo questo: se non lo trovo bisogna vedere tutti i giocatori
			if(benchedPlayers.Count == 0)
			{
				List<PlayerInMatch> benchedPlayersWithAnyRole = GetPlayersWithStatus(PlayerStatusInMatch.BenchedFromStart);
				for(int a = 0; a < benchedPlayersWithAnyRole.Count; a++)
				{
					PlayerInMatch benchedPlayer = benchedPlayersWithAnyRole[a];
					if(benchedPlayer.Player.Data.HasHealthToPlay)
					{
						if(benchedPlayer.Player.Data.Stats.energy > 0.0f)
						{
							benchedPlayers.Add(benchedPlayer);
						}
					}
				}
			}

			playerToSendToBench.SendToBench(reason);
			
			// Se ho trovato qualcuno lo metto in campo
			if(benchedPlayers.Count > 0)
			{
				PlayerInMatch randomReplacement = benchedPlayers[UnityEngine.Random.Range(0, benchedPlayers.Count)];
				randomReplacement.SendToField();
			}
		}
		
		/// <summary>
		/// Chooses who leaves the field through five fallbacks and stops at the first non-empty
		/// list. The order is: CPU players playing in the same role, CPU players playing in any
		/// role, remote humans playing in the same role, remote humans playing in any role, and
		/// finally every Main-type player regardless of status or role. All candidates are gathered
		/// before the incoming player is set to the field.
		/// </summary>
		public void SendPlayerToFieldAndRandomReplaceRole(int playerId)
		{
			PlayerInMatch playerToSendToField = GetConvocatedPlayer(playerId);

			// Devo selezionare i player presenti nel Field con lo stesso ruolo di questo
			List<PlayerInMatch> fieldPlayers = new List<PlayerInMatch>();
			List<PlayerInMatch> playersInRoleField = GetPlayersWithStatusRoleAndType(PlayerStatusInMatch.Playing, playerToSendToField.Role, PlayerType.CPU);
			for(int a = 0; a < playersInRoleField.Count; a++)
			{
				PlayerInMatch fieldPlayer = playersInRoleField[a];
				fieldPlayers.Add(fieldPlayer);
			}

			// Cerco tra tutti i giocatori sul campo in cerca di uno che abbia come ruolo questo: se non lo trovo bisogna vedere tutti i giocatori (CPU)
			if(fieldPlayers.Count == 0)
			{
				List<PlayerInMatch> fieldPlayersWithAnyRole = GetPlayersWithStatusByType(PlayerStatusInMatch.Playing, PlayerType.CPU);
				for(int a = 0; a < fieldPlayersWithAnyRole.Count; a++)
				{
					PlayerInMatch fieldPlayer = fieldPlayersWithAnyRole[a];
					fieldPlayers.Add(fieldPlayer);
				}
			}
			
			// Cerco tra tutti i giocatori sul campo in cerca di uno che abbia come ruolo questo: se non lo trovo bisogna vedere tutti i giocatori (esseri umani REMOTI!)
			if(fieldPlayers.Count == 0)
			{
				List<PlayerInMatch> fieldPlayersWithRoleRemoteHuman = GetPlayersWithStatusRoleAndType(PlayerStatusInMatch.Playing, playerToSendToField.Role, PlayerType.RemoteHuman);
				for(int a = 0; a < fieldPlayersWithRoleRemoteHuman.Count; a++)
				{
					PlayerInMatch fieldPlayer = fieldPlayersWithRoleRemoteHuman[a];
					fieldPlayers.Add(fieldPlayer);
				}
			}

			// Cerco tra tutti i giocatori sul campo in cerca di uno che abbia come ruolo questo: se non lo trovo bisogna vedere tutti i giocatori (esseri umani REMOTI!)
			if(fieldPlayers.Count == 0)
			{
				List<PlayerInMatch> fieldPlayersWithAnyRoleRemoteHuman = GetPlayersWithStatusByType(PlayerStatusInMatch.Playing, PlayerType.RemoteHuman);
				for(int a = 0; a < fieldPlayersWithAnyRoleRemoteHuman.Count; a++)
				{
					PlayerInMatch fieldPlayer = fieldPlayersWithAnyRoleRemoteHuman[a];
					fieldPlayers.Add(fieldPlayer);
				}
			}
			
			if(fieldPlayers.Count == 0)
			{
				List<PlayerInMatch> mainPlayersInMatch = GetPlayersByType(PlayerType.Main);
				for(int a = 0; a < mainPlayersInMatch.Count; a++)
				{
					PlayerInMatch fieldPlayer = mainPlayersInMatch[a];
					fieldPlayers.Add(fieldPlayer);
				}
			}

			// The incoming player goes to the field even when no one is found to leave.
			playerToSendToField.SendToField();

			// Se ho trovato qualcuno lo metto in panchina
			if(fieldPlayers.Count > 0)
			{
				PlayerInMatch randomReplacement = fieldPlayers[UnityEngine.Random.Range(0, fieldPlayers.Count)];
				randomReplacement.SendToBench(SubstitutionReason.Unknown);
			}
		}
		
		public bool PlayerIsConvocated(Player player)
		{
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch playerInMatchData = players[a];
				if(playerInMatchData.Player.Data.HashCode == player.Data.HashCode)
					return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Same search as GetConvocatedPlayer(int), keyed by the given player's HashCode.
		/// </summary>
		public PlayerInMatch GetPlayerInMatchData(Player player)
		{
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch playerInMatchData = players[a];
				if(playerInMatchData.Player.Data.HashCode == player.Data.HashCode)
					return playerInMatchData;
			}
			
			return null;
		}

		public PlayerInMatch GetPlayerInMatchData(int playerId)
		{
			for(int a = 0; a < players.Count; a++)
			{
				PlayerInMatch playerInMatchData = players[a];
				if(playerInMatchData.Player.Data.HashCode == playerId)
					return playerInMatchData;
			}
			
			return null;
		}
	}
}

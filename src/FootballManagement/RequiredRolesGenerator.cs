/*
 * Splits a squad size into per-role player counts, picks a still-needed role, and finds the lowest
 * free shirt number. A lazily created single instance fills a static list of every non-goalkeeper
 * role in Init, and GetRequiredRole calls Shuffle on that list before each scan. Goalkeeper is
 * returned only once no outfield role has a positive count.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace FootballManagement {
	public class RequiredRolesGenerator {

		private const int minNumPlayersPerTeamInAMatch = 4;
		private static RequiredRolesGenerator instance;
		private static List<PlayerMacroRole> allRolesButGoalkeeper;

		private RequiredRolesGenerator() {
		}

		public static RequiredRolesGenerator GetInstance() {
			if (instance == null) {
				instance = new RequiredRolesGenerator();
				// Init must run before GetRequiredRole, which reads the list Init fills.
				instance.Init();
			}
			return instance;
		}

		private void Init() {
			PlayerMacroRole[] allRoles = (PlayerMacroRole[]) System.Enum.GetValues(typeof(PlayerMacroRole));
			allRolesButGoalkeeper = new List<PlayerMacroRole>(allRoles);
			allRolesButGoalkeeper.Remove(PlayerMacroRole.Goalkeeper);
		}

		/// <summary>
		/// The keeper is taken first, and the remainder goes to Central. For example, 11 leaves 10
		/// and a rest of 1, giving 3 attackers, 3 defenders and 4 centrals.
		/// </summary>
		public static IDictionary<PlayerMacroRole,int> GetNumRequiredRegularPlayerPerRole (int numPlayers) {
			IDictionary<PlayerMacroRole,int> numRequiredPlayerByRole = new Dictionary<PlayerMacroRole,int>();
			numRequiredPlayerByRole.Add (PlayerMacroRole.Goalkeeper, 1);
			numPlayers -= 1;
			int rest = numPlayers % 3;
			numPlayers -= rest;
			int reqPlayersPerPosition = numPlayers/3;
			numRequiredPlayerByRole.Add(PlayerMacroRole.Attacker,reqPlayersPerPosition);
			numRequiredPlayerByRole.Add(PlayerMacroRole.Defender,reqPlayersPerPosition);
			numRequiredPlayerByRole.Add(PlayerMacroRole.Central,reqPlayersPerPosition+rest);
			return numRequiredPlayerByRole;
		}

		/// <summary>
		/// Reserves include no goalkeeper. For example, 5 gives a rest of 2, so 1 attacker, 1
		/// defender and 3 centrals.
		/// </summary>
		public static IDictionary<PlayerMacroRole,int> GetNumRequiredReservePlayerPerRole (int numPlayers) {
			IDictionary<PlayerMacroRole,int> numRequiredPlayerByRole = new Dictionary<PlayerMacroRole,int>();
			numRequiredPlayerByRole.Add (PlayerMacroRole.Goalkeeper, 0);
			int rest = numPlayers % 3;
			numPlayers -= rest;
			int reqPlayersPerPosition = numPlayers/3;
			numRequiredPlayerByRole.Add(PlayerMacroRole.Attacker,reqPlayersPerPosition);
			numRequiredPlayerByRole.Add(PlayerMacroRole.Defender,reqPlayersPerPosition);
			numRequiredPlayerByRole.Add(PlayerMacroRole.Central,reqPlayersPerPosition+rest);
			return numRequiredPlayerByRole;
		}
		
		public PlayerMacroRole? GetRequiredRole (IDictionary<PlayerMacroRole,int> numPlayersByRole) {
			allRolesButGoalkeeper.Shuffle();
			for (int i=0; i< allRolesButGoalkeeper.Count; i++) {
				PlayerMacroRole role = allRolesButGoalkeeper[i];
				// Every outfield role must be a key in the dictionary, or the indexer throws
				// KeyNotFoundException.
				if (numPlayersByRole[role] > 0) {
					return role;
				}
		                
			}
			if (numPlayersByRole[PlayerMacroRole.Goalkeeper] > 0) {
				return PlayerMacroRole.Goalkeeper;
			}
			else {
				return null;
			}
			
		}
		
		/// <summary>
		/// Sorts the caller's list in place and skips shirt 0. It returns the first gap, so shirts
		/// 0, 1, 2 and 4 give 3.
		/// </summary>
		public static int GetFirstUnusedShirtNumber (List<PlayerInMatch> teamPlayers) {
			int result = 0;
			teamPlayers.Sort( (PlayerInMatch p1, PlayerInMatch p2) => { return p1.ShirtNum.CompareTo(p2.ShirtNum); });
			for (int p=0; p<teamPlayers.Count; p++) {
				PlayerInMatch player = teamPlayers[p];
				if (player.ShirtNum != 0) {  
					if (player.ShirtNum > result+1) {
						return result+1;
					}
					else {
						result++;
					}
				}
			}
			return result+1;
		}
	}
}

/*
 * Turns one finished match into lasting changes for a player: money, coach, team-mate and fan
 * relations, energy, mood, experience and statistics. ApplyPlayerEndMatchConsequences is the entry
 * point. It fills the player's LastEndedMatchConsequences record and calls the three
 * Generate...RelationshipMod scorers, GeneratePlayerHappinessMod and
 * ApplyPerformanceToPlayerStatistics, which weight match numbers with the static factor fields.
 * EvaluatePlayerForManOfTheMatch works on its own: it is called once per player and keeps a
 * running list of the best scorers through its ref arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	public static class MatchConsequences
	{
		/// <summary>
		/// Weights for GenerateCoachRelationshipMod. The weighted sum is divided by 10 and rounded,
		/// so one goal alone (19) moves the relation by 2.
		/// </summary>
		static int goalFactor = 19;
		static int assistFactor = 8;
		static int tackleFactor = 2;
		static int passFactor = 2;
		static int failedFactor = -9;
		static int dribblingFactor = 2;
		
		/// <summary>
		/// Weights for GenerateTeamRelationshipMod, also divided by 10 after summing. Tackles and
		/// dribbles do not count in this score.
		/// </summary>
		static int teamGoalFactor = 12;
		static int teamAssistFactor = 13;
		static int teamPassFactor = 6;
		static int teamFailedFactor = -9;
		
		/// <summary>
		/// Weights for GenerateFansRelationshipMod. That sum is returned without dividing by 10,
		/// which is why these values are much smaller.
		/// </summary>
		static int fanMatchResultFactor = 3;
		static int fanGoalFactor = 2;
		static int fanAssistFactor = 1;
		static int fanFailedFactor = -1;

		/// <summary>
		/// Friendlies always give 0. A removal costs -10, doubled to -20 when the player had fewer
		/// than 3 played actions. Example: 1 goal, 1 assist, 2 tackles, 5 passes, 1 failed action
		/// and no removal give 19+8+4+10-9 = 32, and 3.2 rounds to 3.
		/// </summary>
		public static int GenerateCoachRelationshipMod(CompetitionType competitionType, PlayerMatchPerformance performance)
		{
			if(competitionType == CompetitionType.Friendly)
				return 0;
			
			int removedFromPlayFactor = 0;
			if(performance.removedFromPlay)
				removedFromPlayFactor = -10;
			
			// Doubling only matters once the removal penalty is set; with no removal, 0 stays 0.
			if(performance.playedActions < 3)
				removedFromPlayFactor *= 2;

			int score = goalFactor * performance.numGoals + assistFactor * performance.numAssists + tackleFactor * performance.SuccessfulTackles + passFactor * performance.SuccessfulPasses + failedFactor * performance.failedActions + removedFromPlayFactor + dribblingFactor * performance.SuccessfulDribblings;
			
			return Mathf.RoundToInt(score/10.0f);
		}

		/// <summary>
		/// Same shape as the coach score, but there is no friendly check and the removal penalty
		/// doubles below 2 played actions. Example: 4 successful passes and 1 goal give 24+12 = 36,
		/// and 3.6 rounds to 4.
		/// </summary>
		public static int GenerateTeamRelationshipMod(PlayerMatchPerformance performance)
		{
			int removedFromPlayFactor = 0;
			if(performance.removedFromPlay)
				removedFromPlayFactor = -10;

			if(performance.playedActions < 2)
				removedFromPlayFactor *= 2;

			int score = performance.SuccessfulPasses * teamPassFactor + performance.numAssists * teamAssistFactor + performance.numGoals * teamGoalFactor + teamFailedFactor * performance.failedActions + removedFromPlayFactor;
			
			return Mathf.RoundToInt(score/10.0f);
		}

		/// <summary>
		/// Only Won adds +3 from the result. Lost, and every result that falls to the default
		/// branch, subtracts 3. Example: a won match with 1 goal and 2 failed actions gives 3+2-2 =
		/// 3.
		/// </summary>
		public static int GenerateFansRelationshipMod(PlayerMatchPerformance performance, TeamMatchResult teamMatchResult)
		{
			int teamMatchResultFactor;
			switch(teamMatchResult)
			{
				case TeamMatchResult.Won:
					teamMatchResultFactor = 1;
					break;
				case TeamMatchResult.Lost:
					teamMatchResultFactor = -1;
					break;
				default:
					teamMatchResultFactor = -1;
					break;
			}

			int score = fanMatchResultFactor * teamMatchResultFactor + fanGoalFactor * performance.numGoals + fanAssistFactor * performance.numAssists + fanFailedFactor * performance.failedActions;

			return score;
		}

		/// <summary>
		/// Takes 70% of the match score and adds up to 3 for assists. Assists count only as far as
		/// they exceed missed goal chances that goals do not offset, with each goal offsetting half
		/// a miss. Example: score 8, 1 missed chance, 2 goals and 1 assist give 5.6, then max(0,
		/// 1-1) = 0, then Clamp01(1-0) = 1, so the result is 5.6+3 = 8.6.
		/// </summary>
		public static float GeneratePlayerHappinessMod(PlayerMatchPerformance performance)
		{
			float protectedScore = performance.score;
			float adjustedScore = protectedScore * 7.0f/10.0f;

			float nonGoalsPotentialGoals = Mathf.Max(0, performance.MissPotentialGoalActions - (performance.numGoals/2.0f));
			float adjustedCompleteAssists = Mathf.Clamp01(performance.numAssists - nonGoalsPotentialGoals);
			
			// A local variable that hides the static assistFactor field. It holds only the
			// happiness bonus, which ranges from 0 to 3.
			float assistFactor = 3.0f * adjustedCompleteAssists;

			return (adjustedScore + assistFactor);
		}

		/// <summary>
		/// Start with an empty list. maxVote is read only once the list holds someone, and the
		/// first candidate overwrites it. CPU players are always considered, while other players
		/// need a score above 7. A higher score replaces the list and an equal score joins it, so a
		/// tie gives several winners.
		/// </summary>
		public static void EvaluatePlayerForManOfTheMatch(Player player, Team team, PlayerMatchPerformance playerPerformance, ref List<PlayerInTeam> menOfTheMatch, ref float maxVote)
		{
			if(player.Data.Type == PlayerType.CPU || playerPerformance.score > 7.0f)
			{
				if(menOfTheMatch.Count == 0)
				{
					// Non ho ancora trovato nessuno da votare: per ora è lui il migliore
					menOfTheMatch.Add(new PlayerInTeam(player, team));
					maxVote = playerPerformance.score;
				}
				else
				{
					if(playerPerformance.score > maxVote)
					{
						// Ho trovato uno con un voto superiore a prima: è lui il migliore
						menOfTheMatch.Clear();
						menOfTheMatch.Add(new PlayerInTeam(player, team));
						maxVote = playerPerformance.score;
					}
					else if(playerPerformance.score == maxVote)
					{
						// Ho trovato uno con lo stesso voto della migliore: posso premiare anche lui.
						menOfTheMatch.Add(new PlayerInTeam(player, team));
					}
				}
			}
		}

		/// <summary>
		/// Does nothing for CPU players. Match facts and money go into the record first, then the
		/// relations are changed and measured. The record is stored on the player before experience
		/// is added, because that step rereads it. Energy, mood, effects and statistics follow, and
		/// the record is stored one last time. The money rule reads the competition type from the
		/// match, while the statistics branches use the competitionType argument.
		/// </summary>
		public static void ApplyPlayerEndMatchConsequences(Player player, Team team, Match match, TeamMatchResult teamMatchResult, PlayerMatchPerformance playerPerformance,
                                                           CompetitionType competitionType, bool convocated, SubstitutionReason substitutionReason)
		{
			if(player.Data.Type != PlayerType.CPU)
			{
				// Registro un po' di informazioni utili alla fine del match: guadagno GFX etc
				EndMatchPlayerConsequences endMatchConsequences = player.LastEndedMatchConsequences;
				endMatchConsequences.convocated = convocated;
				endMatchConsequences.performance = playerPerformance;
				endMatchConsequences.teamId = team.Data.CompleteId;
				endMatchConsequences.result = teamMatchResult;
				endMatchConsequences.homeTeamId = match.matchData.homeTeamId;
				endMatchConsequences.awayTeamId = match.matchData.awayTeamId;
				endMatchConsequences.goalsHomeTeam = match.matchData.goalsHomeTeam;
				endMatchConsequences.goalsAwayTeam = match.matchData.goalsAwayTeam;
				endMatchConsequences.penaltyGoalsHomeTeam = match.matchData.penaltyGoalsHomeTeam;
				endMatchConsequences.penaltyGoalsAwayTeam = match.matchData.penaltyGoalsAwayTeam;
				endMatchConsequences.extraTime = match.matchData.extraTime;
				endMatchConsequences.competitionInstanceId = match.competition.HashCode;
				endMatchConsequences.phaseNum = match.phaseNum;
				endMatchConsequences.groupNum = match.groupNum;
				endMatchConsequences.competitionType = match.competition.Competition.Type;

				if(playerPerformance.manOfTheMatch)
				{
					endMatchConsequences.wasManOfTheMatch = true;
				}
				else{
					endMatchConsequences.wasManOfTheMatch = false;
				}

				// Without a contract for this team, no money is paid and no relation changes. The
				// distance, energy, mood and statistics steps still run.
				PlayerContract firstTeamContract = player.GetTeamContract(team);

				// Attribuisco i soldi
				if(firstTeamContract != null)
				{
					// Money is paid for every non-friendly match. In a friendly it is paid only
					// when the player was called up and was not substituted at his own request.
					// Example: a convocated friendly player with reason PlayerAskedForIt earns
					// nothing, and every money field is set to 0.
					if(match.competition.Competition.Type != CompetitionType.Friendly || (convocated && substitutionReason != SubstitutionReason.PlayerAskedForIt))
					{
						int goalsMoney = firstTeamContract.Data.goalMoney * playerPerformance.numGoals;
						int assistsMoney = firstTeamContract.Data.assistMoney * playerPerformance.numAssists;
                        
                        int manOfTheMatchMoney;
						if(playerPerformance.manOfTheMatch)
							manOfTheMatchMoney = firstTeamContract.Data.manOfTheMatchMoney;
                        else
							manOfTheMatchMoney = 0;
						
						int sponsorsMoney = player.TotSponsorsMoney;

						int totalMatchMoney = firstTeamContract.Data.matchMoney + goalsMoney + assistsMoney + manOfTheMatchMoney + sponsorsMoney;
						// The total goes out in one call and is skipped when it sums to zero. The
						// amounts for each source below are recorded even then.
						if(totalMatchMoney != 0)
							player.Data.ApplyMoneyModifier(totalMatchMoney);
                        
						endMatchConsequences.matchMoneyGained = firstTeamContract.Data.matchMoney;
						endMatchConsequences.goalsMoneyGained = goalsMoney;
						endMatchConsequences.assistsMoneyGained = assistsMoney;
						endMatchConsequences.manOfTheMatchMoneyGained = manOfTheMatchMoney;
						endMatchConsequences.sponsorsMoneyGained = sponsorsMoney;
					}
					else
					{
						endMatchConsequences.matchMoneyGained = 0;
						endMatchConsequences.goalsMoneyGained = 0;
						endMatchConsequences.assistsMoneyGained = 0;
						endMatchConsequences.manOfTheMatchMoneyGained = 0;
						endMatchConsequences.sponsorsMoneyGained = 0;
					}

					if(convocated)
					{
						// Each relation is read before and after its Modify call. The recorded
						// modifier is the change actually observed, so it differs from the
						// requested amount whenever the Modify method does not add that amount
						// unchanged.
						float initialCoachRelation = firstTeamContract.Data.relation;
						// Uses the record's competition type, which was copied from the match
						// above.
						float coachRelationMod = GenerateCoachRelationshipMod(endMatchConsequences.competitionType, playerPerformance);
						firstTeamContract.ModifyCoachRelation(coachRelationMod);
						float coachRelModifier = firstTeamContract.Data.relation - initialCoachRelation;
						
						// E aggiorno i dati di dettaglio di fine match
						endMatchConsequences.preMatchCoachRelation = initialCoachRelation;
						endMatchConsequences.coachRelationModifier = coachRelModifier;
						
						
						float initialTeamRelation = firstTeamContract.Data.auxiliaryRelation;
						float teamRelationMod = GenerateTeamRelationshipMod(playerPerformance);
						firstTeamContract.ModifyTeamRelation(teamRelationMod);
						float teamRelModifier = firstTeamContract.Data.auxiliaryRelation - initialTeamRelation;
						
						// E aggiorno i dati di dettaglio di fine match
						endMatchConsequences.preMatchTeamRelation = initialTeamRelation;
						endMatchConsequences.teamRelationModifier = teamRelModifier;
						
						
						float initialFansRelation = firstTeamContract.Data.auxiliaryRelation2;
						float fansRelationMod = GenerateFansRelationshipMod(playerPerformance, teamMatchResult);
						firstTeamContract.ModifyFansRelation(fansRelationMod);
						float fansRelModifier = firstTeamContract.Data.auxiliaryRelation2 - initialFansRelation;
						
						// E aggiorno i dati di dettaglio di fine match
						endMatchConsequences.preMatchFansRelation = initialFansRelation;
						endMatchConsequences.fansRelationModifier = fansRelModifier;
					}
					else
					{
						// A player left out of the squad gains coach relation only, +10 and only
						// while it is below 25. His team and fan relations are recorded as
						// unchanged.
						float initialCoachRelation = firstTeamContract.Data.relation;
						endMatchConsequences.preMatchCoachRelation = initialCoachRelation;
						if(firstTeamContract.Data.relation < 25.0f) // Se sta sotto 25 aggiungo 10
							firstTeamContract.ModifyCoachRelation(10.0f);
						float coachRelModifier = firstTeamContract.Data.relation - initialCoachRelation;
						
						
						endMatchConsequences.coachRelationModifier = coachRelModifier;
						
						float initialTeamRelation = firstTeamContract.Data.auxiliaryRelation;
						endMatchConsequences.preMatchTeamRelation = initialTeamRelation;
						endMatchConsequences.teamRelationModifier = 0f;
						
						
						float initialFansRelation = firstTeamContract.Data.auxiliaryRelation2;
						endMatchConsequences.preMatchFansRelation = initialFansRelation;
						endMatchConsequences.fansRelationModifier = 0f;
					}
				}

				// Registro le distanze massime di goal e passaggio
				endMatchConsequences.maxGoalDistance = playerPerformance.maxGoalDistance;
				endMatchConsequences.maxAssistDistance = playerPerformance.maxAssistDistance;
				endMatchConsequences.maxPassageDistance = playerPerformance.maxPassageDistance;
                
                
                // Aggiorno le conseguenze fino a qui e le registro
                player.LastEndedMatchConsequences = endMatchConsequences;
                
                
                // Se ho giocato, aggiungo l'xp guadagnatp e lo storo nelle conseguenze del match
                if(convocated && playerPerformance.gainedXp > 0)
				{
					player.Data.ApplyXpModifier(playerPerformance.gainedXp);
                    
                    // Aggiorno l'xp guadagnato e lo registro nuovamente
                    endMatchConsequences = player.LastEndedMatchConsequences;
                    endMatchConsequences.xpModifier = playerPerformance.gainedXp;
                    player.LastEndedMatchConsequences = endMatchConsequences;
				}
                
                
                // Rereads the record so it includes xpModifier before the later edits and the
                // final store.
                endMatchConsequences = player.LastEndedMatchConsequences;

                
                // Every non-CPU player recovers 50 plus Regeneration energy, whether or not he
                // played. The step is skipped only when the sum is exactly zero.
                float energyForFatigueRecovery = 50.0f + player.Regeneration;
				if(energyForFatigueRecovery != 0.0f)
				{
					PlayerStats playerStats = player.Data.Stats;
					playerStats.energy += energyForFatigueRecovery;
					player.Data.ApplyData(playerStats);
				}


                if(convocated)
				{
					// The cast truncates toward zero, so 8.6 becomes 8 and -0.9 becomes 0. A
					// result of 0 skips the update.
					int moodModifier = (int)GeneratePlayerHappinessMod(playerPerformance);
					if(moodModifier != 0)
					{
						PlayerStats playerStats = player.Data.Stats;
						playerStats.happiness += moodModifier;
						player.Data.ApplyData(playerStats);
					}
                    
                    
                    // Reset degli effetti del match
                    PlayerEffects playerEffects = player.Data.Effects;
                    playerEffects.iceSpray = false;
                    player.Data.ApplyData(playerEffects);


					
					// Attribuisco le statistiche
                    // Amichevoli e online: statistiche online
					if(competitionType == CompetitionType.Friendly)
					{
						ApplyPerformanceToPlayerStatistics(player, GameModeCategory.Online, playerPerformance);
					} // Nazionali
					else if(competitionType == CompetitionType.ContinentalNationsCup || competitionType == CompetitionType.ContinentalNationsUnderCup ||
					        competitionType == CompetitionType.GlobalNationsCup || competitionType == CompetitionType.ContinentalClubsCup ||
					        competitionType == CompetitionType.GlobalClubsCup)
					{
						ApplyPerformanceToPlayerStatistics(player, GameModeCategory.International, playerPerformance);
					} // Statistiche di lega
					else if(competitionType == CompetitionType.League || competitionType == CompetitionType.FeederLeague || competitionType == CompetitionType.LeaguePlayoff ||
					        competitionType == CompetitionType.LeaguePlayout)
					{
						ApplyPerformanceToPlayerStatistics(player, GameModeCategory.League, playerPerformance);
					}
                    // Statistiche di carriera (tutti i match che non sono amichevoli)
					if(competitionType != CompetitionType.Friendly)
					{
						List<PlayerStatisticsRecord> records = ApplyPerformanceToPlayerStatistics(player, GameModeCategory.Career, playerPerformance);
						// Only Career records set the goal and pass distance record flags in the
						// record.
						if(records.Contains(PlayerStatisticsRecord.GoalDistance))
						{
							endMatchConsequences.maxGoalDistanceRecord = true;
						}
						if(records.Contains(PlayerStatisticsRecord.PassageDistance))
						{
							endMatchConsequences.maxPassageDistanceRecord = true;
						}
					}
                    
					// Statistiche di stagione (tutti i match che non sono amichevoli)
					if(competitionType != CompetitionType.Friendly)
					{
						ApplyPerformanceToPlayerStatistics(player, GameModeCategory.Season, playerPerformance);
					}

					// Statistiche di squadra: per vedere quanto un giocatore è legato ad una squadra in funzione della quantità di caps giocate
					ManagementDataManager masterCtrl = ManagementDataManager.GetInstance();
					// The year statistics for the current calendar year and this team are skipped
					// for tutorial teams and for friendlies.
					if(team.Data.Type != TeamType.Tutorial && competitionType != CompetitionType.Friendly)
					{
						PlayerInTeamYearStatistics clubYearStatistics = player.Data.GetClubYearStatisticsByTeamId(masterCtrl.selectedGame.CurrentCalendarTime.year, team.Data.CompleteId);
						clubYearStatistics.caps += 1;
						clubYearStatistics.goals += playerPerformance.numGoals;
						clubYearStatistics.assists += playerPerformance.numAssists;
						if(playerPerformance.manOfTheMatch)
							clubYearStatistics.manOfTheMatch += 1;

						// Le statistiche indipendenti da quelle di squadra le inserisco se sono partite giocate in club
						if(team.Data.MacroType == TeamMacroType.Club)
						{
							PlayerInTeamYearStatistics independentYearStatistics = player.Data.GetClubYearStatisticsByTeamId(masterCtrl.selectedGame.CurrentCalendarTime.year, team.Data.CompleteId);
							independentYearStatistics.caps += 1;
							independentYearStatistics.goals += playerPerformance.numGoals;
							independentYearStatistics.assists += playerPerformance.numAssists;
							if(playerPerformance.manOfTheMatch)
								independentYearStatistics.manOfTheMatch += 1;
						}
						
						player.Data.ApplyData(clubYearStatistics);
					}
				}
                
                // Registro le conseguenze di fine partita per il giocatore
				player.LastEndedMatchConsequences = endMatchConsequences;
			}
		}

		// =========================================================================================

		static List<PlayerStatisticsRecord> ApplyPerformanceToPlayerStatistics(Player player, GameModeCategory statisticsCategory, PlayerMatchPerformance playerPerformance)
		{
			List<PlayerStatisticsRecord> records = new List<PlayerStatisticsRecord>();
			
			PlayerCategoryStatistics playerStatistics = player.Data.GetStatistics(statisticsCategory);
			playerStatistics.caps += 1;
			playerStatistics.goals += playerPerformance.numGoals;
			playerStatistics.assists += playerPerformance.numAssists;
			playerStatistics.tackles += playerPerformance.SuccessfulTackles;
			playerStatistics.passes += playerPerformance.SuccessfulPasses;
			if(playerPerformance.maxGoalDistance > playerStatistics.goalDistance)
			{
				playerStatistics.goalDistance = playerPerformance.maxGoalDistance;
				records.Add(PlayerStatisticsRecord.GoalDistance);
			}
			if(playerPerformance.maxPassageDistance > playerStatistics.passDistance)
			{
				playerStatistics.passDistance = playerPerformance.maxPassageDistance;
				records.Add(PlayerStatisticsRecord.PassageDistance);
			}
			if(playerPerformance.numGoals >= 3)
				playerStatistics.triples += 1;
			if(playerPerformance.manOfTheMatch)
				playerStatistics.manOfTheMatch += 1;
			
			playerStatistics.totVotes += playerPerformance.score;
			playerStatistics.numVotes += 1;

			player.Data.ApplyData(statisticsCategory, playerStatistics);

			return records;
		}

		// =========================================================================================

		public static void ApplyTeamEndCompetitionConsequences(Team team, CompetitionInstanceData compInst)
        {
        }
	}
}

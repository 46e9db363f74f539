/*
 * Wraps one fixture of a competition instance, addressed by 1-based phase, group and match
 * numbers. From these it derives a label, a hash id, the extra-time, penalty and result rules, and
 * ranking comparisons between the two teams. Teams are looked up through the ManagementDataManager
 * singleton on every access instead of being held in fields. For two-legged ties a second-leg
 * match finds its first-leg twin by position in the group's match list. When the main player's
 * team is involved, its skills are rebuilt from the opponent's skills and the player's adequacy,
 * with random spread. SetPlayerLessAdequateSkill writes the changed match data back into the
 * competition instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement {
    public class Match
    {
        public CompetitionInstanceData competition;
        /// <summary>
        /// 1-based, like groupNum and matchNum: each lookup subtracts one before indexing Phases,
        /// groups or matches.
        /// </summary>
        public int phaseNum;
        public MatchData matchData;
        public int matchNum;
        public int groupNum;
        public ConvocationCoachMode convocationCoachMode = ConvocationCoachMode.CheckCoachRelation;
        public ConvocationEnergyMode convocationEnergyMode = ConvocationEnergyMode.CheckEnergy;
        /// <summary>
        /// Set only by the full constructor; the parameterless constructor and FirstLegTwinMatch
        /// leave it at 0.
        /// </summary>
        private int priority;

        /// <summary>
        /// Used by FirstLegTwinMatch's object initializer, which fills every field except priority.
        /// </summary>
        public Match() { }

        public Match(MatchData data, CompetitionInstanceData competitionInstance, int phaseNum, int groupNum, int matchNum, int priority = 0) {
            this.competition = competitionInstance;
            this.matchData = data;
            this.phaseNum = phaseNum;
            this.groupNum = groupNum;
            this.matchNum = matchNum;
            this.priority = priority;
        }

        /// <summary>
        /// Human-readable label. Missing teams are generated as temporaries so both lookups yield a
        /// Team. A team whose data isn't loaded shows its ID followed by "(not loaded)". Any leg
        /// other than First is labelled "(2L)".
        /// </summary>
        public string Name {
            get {
                ManagementDataManager dataManager = ManagementDataManager.GetInstance();

                CompetitionPhaseData phase = competition.Competition.Phases[phaseNum - 1];
                Team homeTeam = dataManager.GetTeamById(matchData.homeTeamId, TeamNotFoundReaction.GenerateTemporary);
                Team awayTeam = dataManager.GetTeamById(matchData.awayTeamId, TeamNotFoundReaction.GenerateTemporary);

                return
                    competition.Competition.Name + " (Y " + competition.Year + ") - " +
                    phase.name + " - " +
                    (homeTeam.DataHaveBeenLoaded ? homeTeam.Data.Name : homeTeam.Data.ID + " (not loaded)") +
                    " v.s. " +
                    (awayTeam.DataHaveBeenLoaded ? awayTeam.Data.Name : awayTeam.Data.ID + " (not loaded)") +
                    (matchData.leg == CompetitionLeg.First ? "(1L)" : "(2L)");
            }
        }

        /// <summary>
        /// Hashes a string of the competition hash and the three position numbers, for example
        /// competition hash 42, phase 1, group 2, match 3 gives "42_1_2_3". Equal tuples give equal
        /// ids, but distinct tuples can still collide because the result is a 32-bit string hash.
        /// </summary>
        public int Id {
            get {
                string matchId = "" + competition.HashCode + "_" + phaseNum + "_" + groupNum + "_" + matchNum;
                return matchId.GetHashCode();
            }
        }

        public int Priority {
            get {
                return priority;
            }
        }

        /// <summary>
        /// Extra time applies only to a deciding match: a single-leg tie, or the second leg. The
        /// first leg of any other tie gets false whatever the phase flag says.
        /// </summary>
        public bool AllowsExtraTime {
            get {
                return (CompetitionPhase.legs == CompetitionPhaseLegs.One || matchData.leg == CompetitionLeg.Second) ?
                    CompetitionPhase.extratime :
                    false;
            }
        }

        /// <summary>
        /// Same leg rule as AllowsExtraTime, applied to the phase's penalties flag.
        /// </summary>
        public bool AllowsPenalties {
            get {
                return (CompetitionPhase.legs == CompetitionPhaseLegs.One || matchData.leg == CompetitionLeg.Second) ?
                    CompetitionPhase.penalties :
                    false;
            }
        }

        /// <summary>
        /// Assumes the group's list holds all first legs in its first half and the second legs, in
        /// the same order, in its second half. The twin therefore sits half the list earlier: with
        /// 8 matches, matchNum 6 gives 6 - 4 = 2, read from index 1. Meant only for second-leg
        /// matches; for a first-half matchNum the computed number is at most zero. The returned
        /// Match is a new object with priority 0 and default convocation modes.
        /// </summary>
        public Match FirstLegTwinMatch {
            get {
                List<MatchData> matches = CompetitionInstanceGroup.matches;
                int firstLegMatchNum = matchNum - matches.Count / 2;
                return new Match {
                    competition = competition,
                    phaseNum = phaseNum,
                    matchData = matches[firstLegMatchNum - 1],
                    matchNum = firstLegMatchNum,
                    groupNum = groupNum
                };
            }
        }

        /// <summary>
        /// Skills are re-randomised on every read when the main player is on the home team, so two
        /// reads can differ. Other teams get their league- and temp-modified skills unchanged.
        /// </summary>
        public TeamSkills HomeTeamSkillsModByLeagueAndTempMod {
            get {
                TeamSkills skills = HomeTeam.SkillsModifiedByLeagueAndTempMods;
                Player playerData = ManagementDataManager.GetInstance().MainPlayer;
                return AdeguacyTeamSkillModifier(skills, HomeTeam.PlayerPlaysHere(playerData), true);
            }
        }

        /// <summary>
        /// Passing false makes the modifier measure the away team against the home team's skills.
        /// </summary>
        public TeamSkills AwayTeamSkillsModByLeagueAndTempMod {
            get {
                TeamSkills skills = AwayTeam.SkillsModifiedByLeagueAndTempMods;
                Player playerData = ManagementDataManager.GetInstance().MainPlayer;
                return AdeguacyTeamSkillModifier(skills, AwayTeam.PlayerPlaysHere(playerData), false);
            }
        }

        /// <summary>
        /// Round-robin accepts any result. A single-leg tie must have a winner, and a two-leg first
        /// leg accepts any score. Every second leg must not mirror the first leg, matching
        /// IsResultAllowed.
        /// </summary>
        public MatchResultEndCondition ResultEndCondition {
            get {
                if (CompetitionPhase.type == CompetitionPhaseType.RoundRobin) {
                    return MatchResultEndCondition.AnyResult;
                }
                if (matchData.leg == CompetitionLeg.First) {
                    return CompetitionPhase.legs == CompetitionPhaseLegs.One ?
                        MatchResultEndCondition.DifferentGoals :
                        MatchResultEndCondition.AnyResult;
                } else {
                    return MatchResultEndCondition.DontFirstLegMirrorGoals;
                }
            }
        }

        /// <summary>
        /// Only the main player's team is changed: its lines are rebuilt around the opponent's
        /// league- and temp-modified skills, according to the player's total adequacy. Any other
        /// team is returned unchanged.
        /// </summary>
        private TeamSkills AdeguacyTeamSkillModifier(TeamSkills teamSkills, bool isPlayerTeam, bool isHomeTeam) {
            
            if (isPlayerTeam) {
                Player playerData = ManagementDataManager.GetInstance().MainPlayer;
                SkillsAdequacy playerSkillsAdequacy = AdequacyEvaluator.Evaluate(playerData, this);

                TeamSkills skillsMod = new TeamSkills();
				// Opponent is the away side by default and switches to the home side when the
				// player's team is away.
				TeamSkills oppSkillsMod = AwayTeam.SkillsModifiedByLeagueAndTempMods;
                if(!isHomeTeam) oppSkillsMod = HomeTeam.SkillsModifiedByLeagueAndTempMods;
                switch (playerSkillsAdequacy.total.adequacy) {
                    case SkillAdequacy.Inadequate:
                        
                        // Factor runs roughly from 0.6 to 1.0, so all three lines drop below the
                        // opponent's. For example, opponent attack 80 with u = 0.2 gives factor
                        // 0.8 and attack 64.
                        float u = UnityEngine.Random.Range(0.0f, 0.39999998f);
                        float downLimit = u + 0.6f;
                        skillsMod.attack = Mathf.FloorToInt(oppSkillsMod.attack * downLimit);
                        skillsMod.midfield = Mathf.FloorToInt(oppSkillsMod.midfield * downLimit);
                        skillsMod.defense = Mathf.FloorToInt(oppSkillsMod.defense * downLimit);
						break;
						
                    case SkillAdequacy.NotQuiteAdequate:
                        // Narrower gap: factor 0.7 to 1.0. For example, opponent midfield 50 with
                        // s = 0.1 gives 40.
                        float s = UnityEngine.Random.Range(0.0f, 0.3f);
                        float d = 0.7f + s;
						skillsMod.attack = Mathf.FloorToInt(oppSkillsMod.attack * d);
						skillsMod.midfield = Mathf.FloorToInt(oppSkillsMod.midfield * d);
						skillsMod.defense = Mathf.FloorToInt(oppSkillsMod.defense * d);
						break;
						
                    default:
						//ADEGUATO O OLTRE
                        int oAdj = UnityEngine.Random.Range(1, 4);
						
						// Keeps each line within oAdj of the opponent, whatever the gap. For
						// example, own attack 90 against 70 with oAdj 2 gives 72, and own attack
						// 60 gives 68.
						skillsMod.attack = Mathf.Clamp(teamSkills.attack, oppSkillsMod.attack - oAdj, oppSkillsMod.attack + oAdj);
						skillsMod.midfield = Mathf.Clamp(teamSkills.midfield, oppSkillsMod.midfield - oAdj, oppSkillsMod.midfield + oAdj);
						skillsMod.defense = Mathf.Clamp(teamSkills.defense, oppSkillsMod.defense - oAdj, oppSkillsMod.defense + oAdj);

                        // About a 30% chance, and only when the team's own attack beats the
                        // opponent's. Each clamped line then drops by twice its original gap: in
                        // the example, 72 - 2*20 = 32. A line where the team was weaker has a
                        // negative gap, so it rises instead.
                        float backFire = UnityEngine.Random.Range(0.0f, 1.0f);
                        int diffAttack = teamSkills.attack - oppSkillsMod.attack;
						
						if( backFire<0.3f && diffAttack>0)
						{
							skillsMod.attack-=2*diffAttack;
							int diffMidfield = teamSkills.midfield - oppSkillsMod.midfield;
							skillsMod.midfield-=2*diffMidfield;
							int diffDefense = teamSkills.defense - oppSkillsMod.defense;
							skillsMod.defense-=2*diffDefense;
						}

                        break;
                }

                return skillsMod;
            }
			
			return teamSkills;
        }

        public bool MainPlayerInMatch() {
            return HomeTeam.MainPlayerPlaysHere() || AwayTeam.MainPlayerPlaysHere();
        }

        /// <summary>
        /// Uses the same LoadTeamsAsset lookup as HomeTeam and AwayTeam, fetching each team once.
        /// </summary>
        public bool PlayerInMatch(Player player) {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();

            Team home = dataManager.GetTeamById(matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
            Team away = dataManager.GetTeamById(matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset);

            return home.PlayerPlaysHere(player) || away.PlayerPlaysHere(player);
        }

        /// <summary>
        /// Home is checked first; returns null when the player is on neither team.
        /// </summary>
        public Team TeamPlayerPlaysIn(Player player) {
            if (HomeTeam.PlayerPlaysHere(player)) {
                return HomeTeam;
            } else if (AwayTeam.PlayerPlaysHere(player)) {
                return AwayTeam;
            }

            return null;
        }

        /// <summary>
        /// Returns the home team whenever the player isn't on it, including when the player is on
        /// neither team. Null is returned only if both teams report the player.
        /// </summary>
        public Team TeamPlayerNotPlaysIn(Player player) {
            if (!HomeTeam.PlayerPlaysHere(player)) {
                return HomeTeam;
            } else if (!AwayTeam.PlayerPlaysHere(player)) {
                return AwayTeam;
            }

            return null;
        }

        /// <summary>
        /// Uses LoadTeamsAsset, whereas Name generates temporaries for missing teams.
        /// </summary>
        public Team HomeTeam {
            get {
                return ManagementDataManager.GetInstance().GetTeamById(matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
            }
        }

        public Team AwayTeam {
            get {
                return ManagementDataManager.GetInstance().GetTeamById(matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset);
            }
        }

        public CompetitionInstancePhaseData CompetitionInstancePhase {
            get {
                return competition.GetPhase(phaseNum);
            }
        }

        public CompetitionInstanceGroup CompetitionInstanceGroup {
            get {
                return competition.GetPhase(phaseNum).groups[groupNum - 1];
            }
        }

        public CompetitionPhaseData CompetitionPhase {
            get {
                return competition.Competition.Phases[phaseNum - 1];
            }
        }

        public Color GetColorOpponentFromPlayerColor(Color playerColorTeam) {
            Debug.Log("Match.GetColorOpponentFromPlayerColor - DEPRECATED");
            return Color.white;
        }

        /// <summary>
        /// Only first-leg matches can qualify. The scan walks the group in list order and stops at
        /// the first second-leg entry, so it relies on first legs being listed first. It returns
        /// false if any other first-leg match is still open, and skips this match's own 1-based
        /// position in the check.
        /// </summary>
        public bool IsLastMatchOfFirstLeg() {
            if (matchData.leg == CompetitionLeg.First) {
                List<MatchData> matchesInGroup = CompetitionInstanceGroup.matches;
                for (int thisMatchNum = 0; thisMatchNum < matchesInGroup.Count; thisMatchNum++) {
                    MatchData match = matchesInGroup[thisMatchNum];
                    if (match.leg == CompetitionLeg.Second) {
                        return true;
                    } else if (thisMatchNum + 1 != matchNum && match.open) {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any team whose hash isn't the home id gets the away result, even a team not in this
        /// match.
        /// </summary>
        public TeamMatchResult GetTeamResult(Team team) {
            return (matchData.homeTeamId.teamId == team.Data.HashCode) ? matchData.HomeTeamMatchResult : matchData.AwayTeamMatchResult;
        }

        /// <summary>
        /// Any team other than home yields HomeTeam, so a team not in the match gets the home team
        /// back.
        /// </summary>
        public Team GetTheOtherTeam(Team team) {
            if (HomeTeam.Data.HashCode == team.Data.HashCode) {
                return AwayTeam;
            }
            return HomeTeam;
        }

        public enum RankingRelativePosition {
            NoRankingAvailable,
            Tie,
            IsHigher,
            IsLower,
        }

        /// <summary>
        /// Compares group scores, not positions, so equal points give Tie even at different ranks.
        /// A TeamRankingPosition result of 0 is treated as "not ranked".
        /// </summary>
        public RankingRelativePosition GetRankingRelativePosition(Team relativeToTeam) {
            Team otherTeam = GetTheOtherTeam(relativeToTeam);

            if (CompetitionPhase.type != CompetitionPhaseType.RoundRobin || CompetitionInstancePhase.groups[groupNum - 1].ranking.Count < 2) {
                return RankingRelativePosition.NoRankingAvailable;
            }

            int relativePosition = CompetitionInstancePhase.groups[groupNum - 1].TeamRankingPosition(relativeToTeam.Data.CompleteId);
            int otherPosition = CompetitionInstancePhase.groups[groupNum - 1].TeamRankingPosition(otherTeam.Data.CompleteId);

            if (relativePosition == 0 || otherPosition == 0) {
                return RankingRelativePosition.NoRankingAvailable;
            }

            int relativeScore = CompetitionInstancePhase.groups[groupNum - 1].ranking[relativePosition - 1].score;
            int otherScore = CompetitionInstancePhase.groups[groupNum - 1].ranking[otherPosition - 1].score;

            if (relativeScore == otherScore) { return RankingRelativePosition.Tie; }
            if (relativeScore > otherScore) { return RankingRelativePosition.IsHigher; } else { return RankingRelativePosition.IsLower; }
        }

        /// <summary>
        /// Normalises the score gap by the spread between the first and last ranking entries. With
        /// a ranking ordered by descending score the result lies in -1..1: leader 30, last 10,
        /// relative 25, other 15 gives 10/20 = 0.5. Returns null when no ranking applies and 0 when
        /// all scores are equal.
        /// </summary>
        public float? GetScoreDisparityPercentage(Team relativeToTeam) {
            Team otherTeam = GetTheOtherTeam(relativeToTeam);

            if (CompetitionPhase.type != CompetitionPhaseType.RoundRobin || CompetitionInstancePhase.groups[groupNum - 1].ranking.Count < 2) {
                return null;
            }

            int relativePosition = CompetitionInstancePhase.groups[groupNum - 1].TeamRankingPosition(relativeToTeam.Data.CompleteId);
            int otherPosition = CompetitionInstancePhase.groups[groupNum - 1].TeamRankingPosition(otherTeam.Data.CompleteId);

            if (relativePosition == 0 || otherPosition == 0) {
                return null;
            }

            int relativeScore = CompetitionInstancePhase.groups[groupNum - 1].ranking[relativePosition - 1].score;
            int otherScore = CompetitionInstancePhase.groups[groupNum - 1].ranking[otherPosition - 1].score;

            int highestScore = CompetitionInstancePhase.groups[groupNum - 1].ranking[0].score;
            int lowestScore = CompetitionInstancePhase.groups[groupNum - 1].ranking[CompetitionInstancePhase.groups[groupNum - 1].ranking.Count - 1].score;

            int scoreRange = highestScore - lowestScore;
            if (scoreRange == 0) { return 0.0f; }

            return (relativeScore - otherScore) / (float)scoreRange;
        }

        public enum ResultPossibility {
            Allowed = 1,
            NotAllowed_SingleLegDirectMatchNeedsWinner = 2,
            NotAllowed_MirroringDirectFirstLegResult = 3,
        }

        public ResultPossibility IsResultAllowed(MatchResult result) {
            if (CompetitionPhase.type == CompetitionPhaseType.RoundRobin) {
                return ResultPossibility.Allowed;
            }

            if (matchData.leg == CompetitionLeg.First) {
                if (CompetitionPhase.legs == CompetitionPhaseLegs.Two) {
                    return ResultPossibility.Allowed;
                }

                if (result.goalsHomeTeam != result.goalsAwayTeam) {
                    return ResultPossibility.Allowed;
                }

                return ResultPossibility.NotAllowed_SingleLegDirectMatchNeedsWinner;
            }

            // Compares goals in the same home/away orientation: a first leg of 2-1 rejects a
            // second-leg result of 2-1.
            MatchData firstLegMatch = FirstLegTwinMatch.matchData;

            if (result.goalsHomeTeam == firstLegMatch.goalsHomeTeam && result.goalsAwayTeam == firstLegMatch.goalsAwayTeam) {
                return ResultPossibility.NotAllowed_MirroringDirectFirstLegResult;
            }

            return ResultPossibility.Allowed;
        }

         /// <summary>
         /// Adds a single goal to the favoured side. Because a rejected result is either a draw or
         /// an exact first-leg repeat, one goal always makes it allowed. For example, a single-leg
         /// 1-1 favouring home becomes 2-1.
         /// </summary>
         public MatchResult AdjustResultToBeAllowed(MatchResult result, bool favorHomeTeam) {
             ResultPossibility resultPossibility = IsResultAllowed(result);

            if (resultPossibility != ResultPossibility.Allowed) {
                if (favorHomeTeam) {
                    result.goalsHomeTeam++;
                } else {
                    result.goalsAwayTeam++;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the flag even when skill is null. The updated matchData is copied into the phase
        /// list fetched from the competition, and that phase is then handed back through ApplyData
        /// at phaseNum.
        /// </summary>
        public void SetPlayerLessAdequateSkill(Player player, PlayerData.PlayerFootballSkill? skill) {
            
            List<CompetitionInstancePhaseData> phases = new List<CompetitionInstancePhaseData>();
            // GetPhases fills the list passed by ref; it is indexed with the same 1-based numbers
            // as the rest of this class.
            competition.GetPhases(ref phases);

            matchData.didSetInadequateSkill = true;
            matchData.inadequateSkill = skill;

            phases[phaseNum - 1].groups[groupNum - 1].matches[matchNum - 1] = matchData;
            CompetitionInstancePhaseData newInstance = phases[phaseNum - 1];
            competition.ApplyData(newInstance, phaseNum);
        }
    }
}

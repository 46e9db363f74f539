/*
 * Produces a final football score for one match without playing it action by action. InitTeamsData
 * runs from the constructor and from SetSimulationData. It turns the two teams' Overall ratings
 * into one random draw of home win, away win or draw, and turns midfield, attack and defence into
 * shot counts and goal percentages kept in fields. Simulate then builds goal totals that agree
 * with that drawn outcome, using two weighted drawers that yield 1 for a goal and 0 for a miss.
 * When a tie must be broken, it adds an extra-time goal or calls SimulatePenalties.
 */
using MatchDataConverter;
using System;
using UnityEngine;

namespace MatchSimulator
{
    public class AutoSimulator
    {

        /// <summary>
        /// These are the only values the drawers hold, so adding an extracted value straight to a
        /// goal count adds either one goal or nothing.
        /// </summary>
        private const int _GOAL = 1;
        private const int _MISS = 0;

        private enum MatchResult
        {
            HomeWins = 1,
            AwayWins = 2,
            Draw = 3
        }

        private RandomDrawer<int> team1Drawer;
        private RandomDrawer<int> team2Drawer;

        private MatchDataConverter.FootballMatchData matchData;
        private SimulatorTeamData simTeam1;
        private SimulatorTeamData simTeam2;

        /// <summary>
        /// Set in InitTeamsData. Shot counts are attempts per match, and goal chances are
        /// percentage weights for a single attempt, with the miss weight being 100 minus them.
        /// </summary>
        private int team1ShootChance;
        private int team2ShootChance;
        private float team1GoalChance;
        private float team2GoalChance;
        private float team1PenaltyGoalChance;
        private float team2PenaltyGoalChance;

        /// <summary>
        /// Goals of an earlier leg, used only by SimulatorTools.ExtraTimeNeeded when Simulate
        /// checks whether the result needs breaking.
        /// </summary>
        private int firstLegHomeTeamGoals;
        private int firstLegAwayTeamGoals;

        private float homeOverallModified;
        private float awayOverallModified;

        /// <summary>
        /// Probability from 0 to 1 that a tie going to overtime is settled by a shootout instead of
        /// one extra goal, when the match allows penalties.
        /// </summary>
        private float _PENALTY_CHANCE_OVER_EXTRATIME = 0.1f;

        /// <summary>
        /// Drawn once in InitTeamsData; every call to Simulate shapes its score to fit this
        /// outcome.
        /// </summary>
        private MatchResult baseMatchResult;

        public AutoSimulator(MatchDataConverter.FootballMatchData matchData, int firstLegHomeTeamGoals = 0, int firstLegAwayTeamGoals = 0)
        {
            // The 50/50 weights are placeholders, because Simulate and SimulatePenalties replace
            // them before any extraction.
            team1Drawer = new RandomDrawer<int>((int)DateTime.Now.Ticks, ChanceType.Fixed);
            team2Drawer = new RandomDrawer<int>((int)DateTime.Now.Ticks, ChanceType.Fixed);
            team1Drawer.Add(_GOAL, 50.0f);
            team1Drawer.Add(_MISS, 50.0f);
            team2Drawer.Add(_GOAL, 50.0f);
            team2Drawer.Add(_MISS, 50.0f);
            InitTeamsData(matchData, firstLegHomeTeamGoals, firstLegAwayTeamGoals);
        }

        private void InitTeamsData(MatchDataConverter.FootballMatchData matchData, int firstLegHomeTeamGoals, int firstLegAwayTeamGoals)
        {
            this.matchData = matchData;
            this.firstLegHomeTeamGoals = firstLegHomeTeamGoals;
            this.firstLegAwayTeamGoals = firstLegAwayTeamGoals;

            var homeTeamData = matchData.Teams[matchData.HomeTeamIndex];
            var awayTeamData = matchData.Teams[matchData.AwayTeamIndex];

            // The flat 0.03 home bonus is added before the difference is taken, so equal Overall
            // ratings still favour the home team.
            homeOverallModified = homeTeamData.Skill.Overall + 0.03f;
            awayOverallModified = awayTeamData.Skill.Overall;

            float overallDifference = homeOverallModified - awayOverallModified;

            float OVERALL_SKILL_WEIGHT = 5f;

            // The gap is amplified five times on each side. Example: Overall 0.70 home and 0.65
            // away gives 0.73 and 0.65, a difference of 0.08, and then 1.13 and 0.25.
            homeOverallModified += overallDifference * OVERALL_SKILL_WEIGHT;
            awayOverallModified -= overallDifference * OVERALL_SKILL_WEIGHT;

            homeOverallModified = Mathf.Clamp(homeOverallModified, 0.10f, 2.00f); //el 0 entero es malo porque 0 entre 2 es 0, no sirve
            awayOverallModified = Mathf.Clamp(awayOverallModified, 0.10f, 2.00f);

            // The draw share is 1 minus the gap, capped at 0.15. It therefore stays at 0.15
            // whenever the gap is 0.85 or less, and shrinks toward 0 only for larger gaps.
            float drawStartProb = 1 - Mathf.Abs(overallDifference);
            drawStartProb = Mathf.Clamp(drawStartProb, 0, 0.15f);

            // The rest of the probability is split between home and away in proportion to their
            // modified ratings, and awayProbEffectiveness marks the top of the home band. In the
            // example, factor 0.85 / 1.38 ≈ 0.616 puts the home band from 0.15 to about 0.846,
            // giving roughly 15% draw, 70% home win and 15% away win.
            float targetProbSum = 1 - drawStartProb;
            float factor = targetProbSum / (homeOverallModified + awayOverallModified);

            float awayProbEffectiveness = drawStartProb + factor * homeOverallModified;

            float random = UnityEngine.Random.Range(0f, 1);

            // The value is tested from the top down: above the home band is an away win, inside it
            // a home win, and at or below the draw share a draw.
            if (random > awayProbEffectiveness)
            {
                baseMatchResult = MatchResult.AwayWins;
            }
            else if (random > drawStartProb)
            {
                baseMatchResult = MatchResult.HomeWins;
            }
            else if (random > 0)
            {
                baseMatchResult = MatchResult.Draw;
            }
            // SimulatorTeamData setters raise any Attack, Defence or Midfield below 1 to 1 before
            // the differences below are taken.
            simTeam1 = GetSimulatorTeamData(homeTeamData);
            simTeam2 = GetSimulatorTeamData(awayTeamData);

            // The midfield gap divided by 4 and rounded shifts a base of 6 shots. For example,
            // midfield 70 against 58 gives 9 shots to team 1 and 3 to team 2. For a gap of 26 or
            // more, the weaker side's count is zero or below, and its shot loop in Simulate does
            // not run.
            team1ShootChance = 6 + Mathf.RoundToInt((simTeam1.Midfield - simTeam2.Midfield) / 4);
            team2ShootChance = 6 + Mathf.RoundToInt((simTeam2.Midfield - simTeam1.Midfield) / 4);

            team1GoalChance = 25 + (simTeam1.Attack - simTeam2.Defence); // 25% base + attack diff with team2
            team2GoalChance = 25 + (simTeam2.Attack - simTeam1.Defence); // 25% base + attack diff with team1

            team1PenaltyGoalChance = 70 + (simTeam1.Attack - simTeam2.Defence); // 70% base + attack diff with team2
            team2PenaltyGoalChance = 70 + (simTeam2.Attack - simTeam1.Defence); // 70% base + attack diff with team1
        }

        /// <summary>
        /// Repeats the setup for another fixture and draws a new outcome, keeping the existing
        /// drawers.
        /// </summary>
        public void SetSimulationData(MatchDataConverter.FootballMatchData matchData, int firstLegHomeTeamGoals = 0,
            int firstLegAwayTeamGoals = 0)
        {
            InitTeamsData(matchData, firstLegHomeTeamGoals, firstLegAwayTeamGoals);
        }

        /// <summary>
        /// Returns a new SimulatorMatchData on each call, built from the fields InitTeamsData set;
        /// those fields are not changed here.
        /// </summary>
        public SimulatorMatchData Simulate()
        {
            SimulatorMatchData simulatorMatchData = new SimulatorMatchData(simTeam1.ID, simTeam1, simTeam2.ID,
                simTeam2);

            // The goal weights are set again on every call because SimulatePenalties leaves the
            // drawers holding penalty chances.
            team1Drawer.ModifyChance(_GOAL, team1GoalChance);
            team1Drawer.ModifyChance(_MISS, 100 - team1GoalChance);
            team2Drawer.ModifyChance(_GOAL, team2GoalChance);
            team2Drawer.ModifyChance(_MISS, 100 - team2GoalChance);

            //Math out match
        if (baseMatchResult == MatchResult.Draw)
            { //MATCH WILL END IN DRAW
                // Only team 1's drawer is used, and each result goes to both sides, so the score
                // is always level; six shots with two goals ends 2-2.
                for (int i = 0; i < team1ShootChance; ++i)
                {
                    int shotResult = team1Drawer.Extract();

                    simulatorMatchData.TeamGoals[simulatorMatchData.Team1] += shotResult;
                    simulatorMatchData.TeamGoals[simulatorMatchData.Team2] += shotResult;
                }
            }
        else if (baseMatchResult == MatchResult.HomeWins)
            { //TEAM 1 WINS
                // The winner gets one guaranteed goal plus its remaining shots, so it scores at
                // least once.
                simulatorMatchData.TeamGoals[simulatorMatchData.Team1] += _GOAL;

                for (int i = 0; i < team1ShootChance - 1; ++i)
                {
                    simulatorMatchData.TeamGoals[simulatorMatchData.Team1] += team1Drawer.Extract();
                }

                // The loser gets one attempt fewer than the winner's goals, so it cannot catch up.
                // A 3-goal winner gives it 2 attempts and at most 2 goals, and a 1-goal winner
                // gives it none.
                for (int i = 0; i < simulatorMatchData.TeamGoals[simulatorMatchData.Team1] - 1; ++i)
                {
                    simulatorMatchData.TeamGoals[simulatorMatchData.Team2] += team2Drawer.Extract();
                }

            }
        else//TEAM 2 WINS
            {
                // Mirrors the home-win branch with the teams swapped.
                simulatorMatchData.TeamGoals[simulatorMatchData.Team2] += _GOAL;
                for (int i = 0; i < team2ShootChance - 1; ++i)
                {
                    simulatorMatchData.TeamGoals[simulatorMatchData.Team2] += team2Drawer.Extract();
                }

                for (int i = 0; i < simulatorMatchData.TeamGoals[simulatorMatchData.Team2] - 1; ++i)
                {
                    simulatorMatchData.TeamGoals[simulatorMatchData.Team1] += team1Drawer.Extract();
                }
            }

            // SimulatorTools decides whether the result must be broken, and it is given the
            // first-leg goals as well as this score.
            bool extraTime =
                SimulatorTools.ExtraTimeNeeded(firstLegHomeTeamGoals, firstLegAwayTeamGoals, simulatorMatchData);

            if (extraTime)
            {
                if (matchData.HasOverTime)
                {
                    // When overtime and penalties are both allowed, a shootout happens only with
                    // _PENALTY_CHANCE_OVER_EXTRATIME probability, 10% by default.
                    if (matchData.HasPenalties && UnityEngine.Random.Range(0f, 1f) <= _PENALTY_CHANCE_OVER_EXTRATIME)
                    {
                        SimulatePenalties(simulatorMatchData);
                        return simulatorMatchData;
                    }
                    else
                    {
                        // Otherwise overtime ends with a single goal for the side with the higher
                        // open-play goal chance, and equal chances favour team 1.
                        simulatorMatchData.TeamGoals[
                            team1GoalChance >= team2GoalChance
                                ? simulatorMatchData.Team1
                                : simulatorMatchData.Team2] += 1;

                        return simulatorMatchData;
                    }
                }
                else if (matchData.HasPenalties)
                {
                    // Without overtime, penalties follow at once; with neither option, the score
                    // is returned unchanged.
                    SimulatePenalties(simulatorMatchData);
                    return simulatorMatchData;
                }
            }

            return simulatorMatchData;
        }

        private void SimulatePenalties(SimulatorMatchData simMatchData)
        {
            // The whole shootout uses penalty percentages, and its goals go into PenaltiesData
            // rather than TeamGoals.
            team1Drawer.ModifyChance(_GOAL, team1PenaltyGoalChance);
            team1Drawer.ModifyChance(_MISS, 100 - team1PenaltyGoalChance);
            team2Drawer.ModifyChance(_GOAL, team2PenaltyGoalChance);
            team2Drawer.ModifyChance(_MISS, 100 - team2PenaltyGoalChance);

            // The counter's parity picks the kicker: odd means team 1, even means team 2. The
            // counter is checked before it is raised, so at most 11 kicks are taken here, six by
            // team 1 and five by team 2.
            while (!SimulatorTools.FinalPenaltiesFinished(simMatchData) && simMatchData.PenaltiesData.KickedPenalties <= 10)
            {
                simMatchData.PenaltiesData.KickedPenalties += 1;

                if (simMatchData.PenaltiesData.KickedPenalties % 2 > 0)
                {
                    int shoot = team1Drawer.Extract();

                    simMatchData.PenaltiesData.TeamPenaltiesResults[simTeam1.ID].Add(shoot);
                    simMatchData.PenaltiesData.TeamPenaltiesGoal[simTeam1.ID] += shoot;
                }
                else
                {
                    int shoot = team2Drawer.Extract();

                    simMatchData.PenaltiesData.TeamPenaltiesResults[simTeam2.ID].Add(shoot);
                    simMatchData.PenaltiesData.TeamPenaltiesGoal[simTeam2.ID] += shoot;
                }
            }

            //FINISH PENALTIES TIE
            if (simMatchData.PenaltiesData.TeamPenaltiesGoal[simTeam1.ID] ==
                simMatchData.PenaltiesData.TeamPenaltiesGoal[simTeam2.ID])
            {
                // If the teams are still level, one more team 1 draw decides it. A goal is
                // credited to team 1, and a miss is credited as a goal to team 2, so the shootout
                // never ends even. This kick does not raise KickedPenalties.
                int shoot = team1Drawer.Extract();
                if (shoot == _GOAL)
                {
                    simMatchData.PenaltiesData.TeamPenaltiesResults[simTeam1.ID].Add(_GOAL);
                    simMatchData.PenaltiesData.TeamPenaltiesGoal[simTeam1.ID] += 1;
                }
                else
                {
                    simMatchData.PenaltiesData.TeamPenaltiesResults[simTeam2.ID].Add(_GOAL);
                    simMatchData.PenaltiesData.TeamPenaltiesGoal[simTeam2.ID] += 1;
                }
            }
        }

        /// <summary>
        /// Flags, Performance and Momentum keep their defaults in the new object.
        /// </summary>
        private SimulatorTeamData GetSimulatorTeamData(MatchDataConverter.FootballTeamData teamData)
        {
            return new SimulatorTeamData()
            {
                ID = teamData.ID,
                Name = teamData.Name,
                Attack = teamData.Skill.Attack,
                Defence = teamData.Skill.Defense,
                Midfield = teamData.Skill.Midfield
            };
        }
    }
}

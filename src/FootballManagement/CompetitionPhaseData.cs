/*
 * Holds the settings of one competition phase: its type, its legs, when and how its matches are
 * spaced, and how many teams pass into each outcome band. From these the properties work out the
 * weeks of the phase. A round-robin group plays maxNumTeamsPerGroup-1 rounds per leg, and direct
 * matches play 1. A space value leaves that many free weeks between rounds, so rounds fall space+1
 * weeks apart. Weeks are built as WeekOfYear values, offset by yearsOffset, and advanced with
 * WeekOfYear's + operator.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    public struct CompetitionPhaseData
    {
        public string name;
        public CompetitionPhaseType type;
        public CompetitionPhaseLegs legs;
        public int firstLegWeek;
        public int secondLegWeek;
        public int firstLegSpace;
        public int secondLegSpace;
        public int yearsOffset;
        public int numWinnersPerGroup;
        public int numPotentialWinnersPerGroup;
        public int numPotentialLoosersPerGroup;
        public int numDeepLoosersPerGroup;
        public int winnersRankOrder;
        public int potWinnersRankOrder;
        public int potLoosersRankOrder;
        public int loosersRankOrder;
        public int deepLoosersRankOrder;
        public int maxNumTeamsPerGroup;
        public List<CompSchedulingInstruction> schedule;
        public RankingTieSolutionType rankingTieSolutionType;
        public List<RankingTieSolutionStep> rankingTieSolutionSteps;
        public bool extratime;
        public bool penalties;
        public CompetitionPhaseOutcome outcome;

        /// <summary>
        /// Any type other than DirectMatches is treated as round-robin, giving one match per
        /// opponent.
        /// </summary>
        public int MaxNumMatchesPerLeg
        {
            get
            {
                if (type == CompetitionPhaseType.DirectMatches)
                {
                    return 1;
                }
                else
                {
                    return maxNumTeamsPerGroup - 1;
                }
            }
        }
        public WeekOfYear FirstMatchesWeek { get { return new WeekOfYear(yearsOffset, firstLegWeek); } }
        /// <summary>
        /// A non-zero secondLegWeek means the last matches come from the second leg. Otherwise they
        /// come from the first. For example, second leg week 30, 6 teams and space 0 gives 30 + 4 *
        /// 1 = 34. Direct matches add nothing, since MaxNumMatchesPerLeg is 1.
        /// </summary>
        public WeekOfYear LastMatchesWeek
        {
            get
            {
                if (secondLegWeek == 0)
                {
                    return new WeekOfYear(yearsOffset, firstLegWeek) + (MaxNumMatchesPerLeg - 1) * (firstLegSpace + 1);
                }
                else
                {
                    return new WeekOfYear(yearsOffset, secondLegWeek) + (MaxNumMatchesPerLeg - 1) * (secondLegSpace + 1);
                }
            }
        }
        /// <summary>
        /// For groups this multiplies by rounds minus one. For example, week
        /// 10 with 4 teams and space 1 gives 10 + 2 * 2 = 14.
        /// </summary>
        public int LastMatchesWeekWithoutYearOffset
        {
            get
            {
                if (type == CompetitionPhaseType.DirectMatches)
                {
                    if (secondLegWeek == 0)
                    {
                        return firstLegWeek;
                    }
                    else
                    {
                        return secondLegWeek;
                    }
                }
                else
                {
                    if (secondLegWeek == 0)
                    {
                        return firstLegWeek + ((MaxNumMatchesPerLeg - 1) * (firstLegSpace + 1));
                    }
                    else
                    {
                        return secondLegWeek + ((MaxNumMatchesPerLeg - 1) * (secondLegSpace + 1));
                    }
                }
            }
        }
        /// <summary>
        /// Uses the legs setting, not whether secondLegWeek is zero, to pick the leg. Example: one
        /// leg from week 10, 4 teams, space 1, numMatches 1 gives max(0, 3-1-1) = 1 round, so 10 +
        /// 2 = 12. A large numMatches clamps to the leg's first week.
        /// </summary>
        public WeekOfYear GetWeekWithNumMatchesLeft(int numMatches)
        {
            if (legs == CompetitionPhaseLegs.Two)
            {
                return new WeekOfYear(yearsOffset, secondLegWeek) + (Mathf.Max(0, MaxNumMatchesPerLeg - 1 - numMatches) * (secondLegSpace + 1));
            }
            else
            {
                return new WeekOfYear(yearsOffset, firstLegWeek) + (Mathf.Max(0, MaxNumMatchesPerLeg - 1 - numMatches) * (firstLegSpace + 1));
            }
        }
    }
}

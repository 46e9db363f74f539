/*
 * Holds one competition definition, loaded as a CompetitionDataInfo struct, and answers scheduling
 * and standings questions from it. The constructor caches the id hash and the latest match week
 * over all phases. It also builds an ordered list of ranking sources from the phases' rank-order
 * fields, so info.phases must hold at least one phase before construction. Most properties read
 * straight from the struct. MacroType groups the raw type, and GetPhaseOutcomes uses it to turn a
 * phase's per-group counts into PhaseOutcomes, whose GetOutcome maps a final rank to promotion,
 * relegation or qualification. The year checks combine frequency, offsets and the earliest phase
 * offset to decide whether an edition starts or ends in a given year.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using FootballManagement;

/// <summary>
/// Geographic reach of a competition as returned by CompetitionData.Locality; that property never
/// returns Across.
/// </summary>
public enum CompetitionLocality {
Local, National, Continental, Global, Across
};

namespace FootballManagement {
    public class CompetitionData : IItemHash {

        /// <summary>
        /// Raw definition fields copied into the class by the constructor; afterwards only the ID
        /// and CountryId setters change them.
        /// </summary>
        public struct CompetitionDataInfo {
            // Identification
            public string id;

            /// <summary>
            /// Version number that CompetitionDataVersions uses to order definitions and pick the
            /// one in force.
            /// </summary>
            public int version;
            public string name;
            public string shortName;
            public string template;

            /// <summary>
            /// Exposed unchanged by both Groups and Default.
            /// </summary>
            public List<string> groups;

            public CompetitionType type;
            public CompetitionSubType subtype;

            public string countryFullId;                           // only for league
            public int countryId;
            public int level;                               // only for leagues
            public FootballConfederation confederation;        // only for continental cups
            public int prestige;

            public int numTeams;

            public int numDirectPromotion;
            public int numDirectRelegation;

            public int numPlayoffPromotion;
            public int numPlayoutRelegation;

            public int numLaterPlayoffPromotion;
            public int numLaterPlayoutRelegation;

            public string promotionLeagueCountry;                  // only for league
            public int promotionLeagueDivisionNumber;              // only for league
            public string relegationLeagueCountry;                 // only for league
            public int relegationLeagueDivisionNumber;             // only for league

            public int playoffNumTeams;
            public int playoutNumTeams;

            /// <summary>
            /// An edition repeats every yearsFrequency years; the year checks use it as a modulus,
            /// so it must not be zero.
            /// </summary>
            public int yearsFrequency;
            /// <summary>
            /// Shifts which years in the cycle hold an edition; see
            /// ShouldHaveAnInstanceEndingInYear for worked numbers.
            /// </summary>
            public int yearsOffset;
            /// <summary>
            /// Added to the year in the instance checks; a year only qualifies while the sum stays
            /// above zero.
            /// </summary>
            public int inputCompetitionsOffset;
            /// <summary>
            /// CompetitionDataVersions takes the lesser of this and the earliest phase offset to
            /// find how far back an edition reaches.
            /// </summary>
            public int dependenciesOffset;                         // When the access to information of this competition is needed

            public List<CompetitionPhaseData> phases;

            public int numWinners;
            public int numPotetialWinners;

            public List<RankingTieSolutionStep> rankingTieSolutionSteps;
            /// <summary>
            /// Replaced by the constructor with a list derived from the phases' rank orders, so any
            /// value passed in is discarded.
            /// </summary>
            public List<CompetitionRankingSource> rankingSources;   // From which phases teams takes ranking

        };

        /// <summary>
        /// Zero until InitNumPromotionsAndRelegations is called.
        /// </summary>
        private int numPromotionsAndRelegations;
        private WeekOfYear finalWeek;   // Max week of the competition            
        private CompetitionDataInfo info;
        /// <summary>
        /// Hash of the id taken at construction; the ID setter does not recompute it.
        /// </summary>
        private int _HashCode;

        public CompetitionData(CompetitionDataInfo init) {

            // Init basic info
            info = init;
            _HashCode = info.id.GetHashCode();

            // Calculate final week
            finalWeek = info.phases[0].LastMatchesWeek;
            // Starts from the first phase, which must exist, and keeps the later of each phase's
            // last match week.
            for (int i = 1; i < info.phases.Count; i++) {
                finalWeek = WeekOfYear.Max(info.phases[i].LastMatchesWeek, finalWeek);
            }

            // Build the ranking sources from the rank orders of the phases
            info.rankingSources = new List<CompetitionRankingSource>();
            // Ranks are numbered from 1. E.g. phase 3 with winnersRankOrder 1 and loosersRankOrder
            // 2, and phase 2 with loosersRankOrder 3 (other rank orders at 0), give sources (3,
            // Winners), (3, Loosers), (2, Loosers).
            int curRank = 1;
            bool any = true;
            // Each pass finds at most one source for curRank and then restarts from the first
            // phase. The loop ends at the first rank no phase claims, so a gap in the numbering
            // drops every later rank, and rank orders of zero or below are never picked.
            while (any) {

                any = false;
                for (int i = 0; i < info.phases.Count; i++) {

                    CompetitionPhaseData phase = info.phases[i];
                    // Within a phase the groups are tried in the order winners, potential winners,
                    // potential losers, losers, deep losers; if two fields share a rank only the
                    // first one found is used.
                    if (phase.winnersRankOrder == curRank) {
                        // Phase numbers stored in ranking sources are 1-based.
                        info.rankingSources.Add(new CompetitionRankingSource(i + 1, CompetitionPhaseOutcomeTeamsGroup.Winners));
                        curRank++;
                        any = true;
                        break;
                    }
                    else if (phase.potWinnersRankOrder == curRank) {
                        info.rankingSources.Add(new CompetitionRankingSource(i + 1, CompetitionPhaseOutcomeTeamsGroup.PotentialWinners));
                        curRank++;
                        any = true;
                        break;
                    }
                    else if (phase.potLoosersRankOrder == curRank) {
                        info.rankingSources.Add(new CompetitionRankingSource(i + 1, CompetitionPhaseOutcomeTeamsGroup.PotentialLoosers));
                        curRank++;
                        any = true;
                        break;
                    }
                    else if (phase.loosersRankOrder == curRank) {
                        info.rankingSources.Add(new CompetitionRankingSource(i + 1, CompetitionPhaseOutcomeTeamsGroup.Loosers));
                        curRank++;
                        any = true;
                        break;
                    }
                    else if (phase.deepLoosersRankOrder == curRank) {
                        info.rankingSources.Add(new CompetitionRankingSource(i + 1, CompetitionPhaseOutcomeTeamsGroup.DeepLoosers));
                        curRank++;
                        any = true;
                        break;
                    }
                }
            }

        }

        // Extract basic info
        public override string ID {
            get {
                return info.id;
            }
            // Only the id changes; HashCode keeps the value computed from the id given at
            // construction.
            set {
                info.id = value;
            }
        }

        public override int HashCode {
            get {
                return _HashCode;
            }
            set {
                _HashCode = value;
            }
        }

        public int Version {
            get {
                return info.version;
            }
        }
        public string FullName {
            get {
                return info.name;
            }
        }

        /// <summary>
        /// Prefers the short name and falls back to the full name when it is null; an empty short
        /// name is still returned.
        /// </summary>
        public string Name {
            get {
                if (info.shortName == null)
                    return info.name;
                else
                    return info.shortName;
            }
        }

        public string ShortName {
            get {
                return info.shortName;
            }
        }

        public string Template {
            get {
                return info.template;
            }
        }

        public List<string> Groups {
            get {
                return info.groups;
            }
        }

        /// <summary>
        /// Returns the same list as Groups.
        /// </summary>
        public List<string> Default {
            get {
                return info.groups;
            }
        }

        public CompetitionType Type {
            get {
                return info.type;
            }
        }

        public CompetitionSubType SubType {
            get {
                return info.subtype;
            }
        }

        public WeekOfYear FinalWeek {
            get {
                return finalWeek;
            }
        }

        /// <summary>
        /// Types not listed fall to ClubsCup: the national, continental and global club cups.
        /// </summary>
        public CompetitionMacroType MacroType {
            get {
                // Feeder and street leagues count as leagues here, so GetPhaseOutcomes gives them
                // league-style promotion and relegation outcomes.
                if (info.type == CompetitionType.League || info.type == CompetitionType.FeederLeague
                    || info.type == CompetitionType.StreetLeague) {
                    return CompetitionMacroType.League;
                }
                else if (info.type == CompetitionType.LeaguePlayoff || info.type == CompetitionType.LeaguePlayout) {
                    return CompetitionMacroType.LeaguePlayoffOrPlayout;
                }
                else if (info.type == CompetitionType.Friendly) {
                    return CompetitionMacroType.Friendly;
                }
                else if (info.type == CompetitionType.ContinentalNationsCup || info.type == CompetitionType.ContinentalNationsUnderCup
                    || info.type == CompetitionType.GlobalNationsCup || info.type == CompetitionType.GlobalNationsUnderCup) {
                    return CompetitionMacroType.NationsCup;
                }
                else {
                    return CompetitionMacroType.ClubsCup;
                }
            }
        }

        public CompetitionLocality Locality {
            get {
                // Types without a case fall through to Local below.
                switch (info.type) {
                    case CompetitionType.Friendly:
                        return CompetitionLocality.Local;
                    case CompetitionType.StreetLeague:
                        return CompetitionLocality.Local;
                    case CompetitionType.FeederLeague:
                        return CompetitionLocality.National;
                    case CompetitionType.League:
                        return CompetitionLocality.National;
                    case CompetitionType.NationalClubsCup:
                        return CompetitionLocality.National;
                    case CompetitionType.ContinentalClubsCup:
                        return CompetitionLocality.Continental;
                    case CompetitionType.GlobalClubsCup:
                        return CompetitionLocality.Global;
                    case CompetitionType.ContinentalNationsCup:
                        return CompetitionLocality.Continental;
                    case CompetitionType.ContinentalNationsUnderCup:
                        return CompetitionLocality.Continental;
                    case CompetitionType.GlobalNationsCup:
                        return CompetitionLocality.Global;
                    case CompetitionType.GlobalNationsUnderCup:
                        return CompetitionLocality.Global;
                    case CompetitionType.LeaguePlayoff:
                        return CompetitionLocality.National;
                    case CompetitionType.LeaguePlayout:
                        return CompetitionLocality.National;
                }
                return CompetitionLocality.Local;
            }
        }

        public int CountryId {
            get {
                return info.countryId;
            }
            // Setting the country also raises the dirty flag.
            set {
                info.countryId = value;
                dirty = true;
            }
        }

        /// <summary>
        /// Same value as Level; for leagues the level is the division number.
        /// </summary>
        public int LeagueDivisionNumber {
            get {
                return info.level;
            }
        }

        public int Level {
            get {
                return info.level;
            }
        }

        public FootballConfederation Confederation {
            get {
                return info.confederation;
            }
        }

        public int Prestige {
            get {
                return info.prestige;
            }
        }

        public int NumTeams {
            get {
                return info.numTeams;
            }
        }

        public int NumDirectPromotion {
            get {
                return info.numDirectPromotion;
            }
        }

        public int NumPlayoffPromotion {
            get {
                return info.numPlayoffPromotion;
            }
        }

        public int NumDirectRelegation {
            get {
                return info.numDirectRelegation;
            }
        }

        public int NumPlayoutRelegation {
            get {
                return info.numPlayoutRelegation;
            }
        }

        public int NumLaterPlayoffPromotion {
            get {
                return info.numLaterPlayoffPromotion;
            }
        }

        public int NumLaterPlayoutRelegation {
            get {
                return info.numLaterPlayoutRelegation;
            }
        }

        public string PromotionLeagueCountry {
            get {
                return info.promotionLeagueCountry;
            }
        }

        public int PromotionLeagueDivisionNumber {
            get {
                return info.promotionLeagueDivisionNumber;
            }
        }

        public string RelegationLeagueCountry {
            get {
                return info.relegationLeagueCountry;
            }
        }

        public int RelegationLeagueDivisionNumber {
            get {
                return info.relegationLeagueDivisionNumber;
            }
        }

        public int YearsFrequency {
            get {
                return info.yearsFrequency;
            }
        }

        public int YearsOffset {
            get {
                return info.yearsOffset;
            }
        }

        public int InputCompetitionsOffset {
            get {
                return info.inputCompetitionsOffset;
            }
        }

        public int DependenciesOffset {
            get {
                return info.dependenciesOffset;
            }
        }

        public int NumWinners {
            get {
                return info.numWinners;
            }
        }

        public int NumPotentialWinners {
            get {
                return info.numPotetialWinners;
            }
        }

        /// <summary>
        /// Counts only direct and playoff promotion; the later playoff figure is not included.
        /// </summary>
        public int TotNumPromotion {
            get {
                return (info.numDirectPromotion + info.numPlayoffPromotion);
            }
        }

        /// <summary>
        /// Counts only direct and playout relegation; the later playout figure is not included.
        /// </summary>
        public int TotNumRelegation {
            get {
                return (info.numDirectRelegation + info.numPlayoutRelegation);
            }
        }

        /// <summary>
        /// Derived from the configured count, not from whether a playoff phase appears in phases.
        /// </summary>
        public bool HasPlayoffPhase {
            get {
                return (info.numPlayoffPromotion > 0);
            }
        }

        public bool HasPlayoutPhase {
            get {
                return (info.numPlayoutRelegation > 0);
            }
        }

        public List<CompetitionPhaseData> Phases {
            get {
                return info.phases;
            }
        }

        /// <summary>
        /// Starts at zero, so the result is the most negative phase offset, or zero when none is
        /// negative; e.g. offsets 0, -1, 0 give -1.
        /// </summary>
        public int EarliestPhasesYearOffset {
            get {
                int ret = 0;
                for (int i = 0; i < info.phases.Count; i++) {
                    ret = Mathf.Min(ret, info.phases[i].yearsOffset);
                }
                return ret;
            }
        }

        /// <summary>
        /// Mirror of EarliestPhasesYearOffset: starts at zero, so the result is never below zero.
        /// </summary>
        public int LatestPhaseYearOffset {
            get {
                int ret = 0;
                for (int i = 0; i < info.phases.Count; i++) {
                    ret = Mathf.Max(ret, info.phases[i].yearsOffset);
                }
                return ret;
            }
        }

        /// <summary>
        /// 1-based number of the first phase marked Final, or the last phase's number when none is;
        /// 0 when phases is empty.
        /// </summary>
        public int FinalPhaseNum {
            get {
                for (int i = 0; i < info.phases.Count; i++) {
                    if (info.phases[i].outcome == CompetitionPhaseOutcome.Final) {
                        return i + 1;
                    }
                }
                return info.phases.Count;
            }
        }

        /// <summary>
        /// Same search as FinalPhaseNum but returns the phase itself; with no phases the fallback
        /// index is -1 and throws.
        /// </summary>
        public CompetitionPhaseData FinalPhase {
            get {
                for (int i = 0; i < info.phases.Count; i++) {
                    CompetitionPhaseData p = info.phases[i];
                    if (p.outcome == CompetitionPhaseOutcome.Final) {
                        return p;
                    }
                }
                return info.phases[info.phases.Count - 1];
            }
        }

        /// <summary>
        /// Leagues and national cups reuse the country id, friendlies use a fixed configured id,
        /// and other types hash the confederation enum name, so all three kinds share one int
        /// space.
        /// </summary>
        public int ConfederationId {
            get {
                if (info.type == CompetitionType.League || info.type == CompetitionType.FeederLeague ||
                    info.type == CompetitionType.StreetLeague || info.type == CompetitionType.NationalClubsCup) {
                    return info.countryId;
                }
                else if (info.type == CompetitionType.Friendly) {
                    return StaticConf.Management.ConfederationIds.Friendly;
                }
                else {
                    return (info.confederation.ToString().GetHashCode());
                }
            }
        }

        public int NumPromotionsAndRelegations {
            get {
                return numPromotionsAndRelegations;
            }
        }

        public List<RankingTieSolutionStep> RankingTieSolutionSteps {
            get {
                return info.rankingTieSolutionSteps;
            }
        }

        public List<CompetitionRankingSource> RankingSources {
            get {
                return info.rankingSources;
            }
        }

        /// <summary>
        /// Only nations cups report true.
        /// </summary>
        public bool NotifyOutOfPossibleScope {
            get {
                return (this.MacroType == CompetitionMacroType.NationsCup);
            }
        }
        
        
        /// <summary>
        /// True when year is a start year; subtracting the earliest phase offset lines the cycle up
        /// with ShouldHaveAnInstanceEndingInYear. E.g. yearsFrequency 4, yearsOffset 0, earliest
        /// offset -1 and input offset 0 give (year - 1 + 0 + 1) % 4 == 0, so years 4, 8, 12 match,
        /// and the matching end years are 5, 9, 13. A zero yearsFrequency throws
        /// DivideByZeroException.
        /// </summary>
        public bool ShouldHaveAnInstanceStartingInYear( int year ) {

            if ((year - 1 + info.yearsOffset - this.EarliestPhasesYearOffset) % (info.yearsFrequency) == 0
                && year - this.EarliestPhasesYearOffset + this.InputCompetitionsOffset > 0) {
                return true;
            }
            return false;

        }

        /// <summary>
        /// With yearsFrequency 4 and yearsOffset 0 the remainder is zero for years 1, 5, 9; raising
        /// yearsOffset to 1 moves them to 4, 8, 12. The second test drops years at or below minus
        /// InputCompetitionsOffset.
        /// </summary>
        public bool ShouldHaveAnInstanceEndingInYear(int year) {

            if ((year - 1 + info.yearsOffset) % info.yearsFrequency == 0
                && (year + this.InputCompetitionsOffset > 0)) {
                return true;
            }
            return false;

        }

        /// <summary>
        /// phaseNum is 1-based. The year field holds the phase's yearsOffset relative to the
        /// edition, not a calendar year.
        /// </summary>
        public WeekOfYear GetPhaseFirstLegCalendar(int phaseNum) {

            WeekOfYear ret;
            ret = new WeekOfYear();
            CompetitionPhaseData phase = info.phases[phaseNum - 1];
            ret.week = phase.firstLegWeek;
            ret.year = phase.yearsOffset;
            return ret;
        }

        /// <summary>
        /// A secondLegWeek of zero marks a single-leg phase and yields null; otherwise the week is
        /// paired with the same relative year as the first leg.
        /// </summary>
        public WeekOfYear? GetPhaseSecondLegCalendar(int phaseNum) {

            CompetitionPhaseData phase = info.phases[phaseNum - 1];
            if (phase.secondLegWeek == 0) {
                return null;
            }
            else {
                return new WeekOfYear() { week = phase.secondLegWeek, year = phase.yearsOffset };
            }
        }

        /// <summary>
        /// Returns the first phase whose yearsOffset equals yearOffset and whose first leg falls
        /// exactly in week; second-leg weeks never match, and null means no phase starts then.
        /// </summary>
        public Nullable<CompetitionPhaseData> PhaseNumForWeek(int yearOffset, int week) {

            for (int i = 0; i < info.phases.Count; i++) {

                CompetitionPhaseData phase = info.phases[i];

                if (phase.yearsOffset != yearOffset) {
                    continue;
                }

                if (phase.firstLegWeek < week || phase.firstLegWeek > week) {
                    continue;
                }

                return phase;
            }

            return null;
        }

        /// <summary>
        /// Stores a count computed elsewhere; NumPromotionsAndRelegations reads it back.
        /// </summary>
        public void InitNumPromotionsAndRelegations(int number) {
            numPromotionsAndRelegations = number;
        }

        /// <summary>
        /// Describes which ranks of phase phaseNum (1-based) end in which outcome. Counts are per
        /// group, so GetOutcome must be called with a rank and group size from a single group.
        /// </summary>
        public PhaseOutcomes GetPhaseOutcomes(int phaseNum) {

            PhaseOutcomes ret = new CompetitionData.PhaseOutcomes();
            ret.outcomesFromTop = new List<PhaseOutcome>();
            ret.outcomesFromBottom = new List<PhaseOutcome>();

            List<PhaseOutcome> foutcomes = ret.outcomesFromTop;
            List<PhaseOutcome> loutcomes = ret.outcomesFromBottom;
            CompetitionPhaseData phase = info.phases[phaseNum - 1];

            // For leagues the competition-wide counts act only as switches; the number of ranks in
            // each block comes from the phase's per-group figures.
            if (MacroType == CompetitionMacroType.League || MacroType == CompetitionMacroType.LeaguePlayoffOrPlayout) {
                if (phase.outcome == CompetitionPhaseOutcome.Final) {
                    if (this.NumDirectPromotion > 0) {
                        foutcomes.Add(new PhaseOutcome(phase.numWinnersPerGroup, SameCompetitionOutcome.Promotion));
                    }
                    if (this.NumDirectRelegation > 0) {
                        loutcomes.Add(new PhaseOutcome(phase.numDeepLoosersPerGroup, SameCompetitionOutcome.Relegation));
                    }
                }
                else if (phase.outcome == CompetitionPhaseOutcome.Playoff) {
                    if (this.NumPlayoffPromotion > 0) {
                        foutcomes.Add(new PhaseOutcome(phase.numWinnersPerGroup, SameCompetitionOutcome.Promotion));
                    }
                }
                else if (phase.outcome == CompetitionPhaseOutcome.Playout) {
                    if (this.NumPlayoutRelegation > 0) {
                        loutcomes.Add(new PhaseOutcome(phase.numDeepLoosersPerGroup, SameCompetitionOutcome.Relegation));
                    }
                }

                // Possible outcomes are appended after the direct ones, so in GetOutcome they
                // cover the ranks just inside the promoted or relegated block.
                if (phase.numPotentialWinnersPerGroup > 0) {
                    foutcomes.Add(new PhaseOutcome(phase.numPotentialWinnersPerGroup, SameCompetitionOutcome.PossiblePromotion));
                }
                if (phase.numPotentialLoosersPerGroup > 0) {
                    loutcomes.Add(new PhaseOutcome(phase.numPotentialLoosersPerGroup, SameCompetitionOutcome.PossibleRelegation));
                }

            }
            else if (MacroType == CompetitionMacroType.ClubsCup || MacroType == CompetitionMacroType.NationsCup) {

                // Cup round-robin phases mark qualifiers whatever their outcome; knockout phases
                // do so only in the final of a qualification competition. Friendlies match neither
                // branch and get both lists empty.
                if (phase.type == CompetitionPhaseType.RoundRobin) {
                    if (phase.numWinnersPerGroup > 0) {
                        foutcomes.Add(new PhaseOutcome(phase.numWinnersPerGroup, SameCompetitionOutcome.Qualification));
                    }
                    if (phase.numPotentialWinnersPerGroup > 0) {
                        foutcomes.Add(new PhaseOutcome(phase.numPotentialWinnersPerGroup, SameCompetitionOutcome.PossibleQualification));
                    }
                }
                else if (phase.outcome == CompetitionPhaseOutcome.Final) {
                    if (this.SubType == CompetitionSubType.Qualification || this.SubType == CompetitionSubType.QualificationPlayoff) {
                        if (phase.numWinnersPerGroup > 0) {
                            foutcomes.Add(new PhaseOutcome(phase.numWinnersPerGroup, SameCompetitionOutcome.Qualification));
                        }
                        if (phase.numPotentialWinnersPerGroup > 0) {
                            foutcomes.Add(new PhaseOutcome(phase.numPotentialWinnersPerGroup, SameCompetitionOutcome.PossibleQualification));
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// A run of numRanks consecutive ranks sharing one outcome.
        /// </summary>
        public struct PhaseOutcome {
            public int numRanks;
            public SameCompetitionOutcome outcome;

            public PhaseOutcome(int numRanks, SameCompetitionOutcome outcome) {
                this.numRanks = numRanks;
                this.outcome = outcome;
            }
        }

        /// <summary>
        /// Two sequences of rank blocks: outcomesFromTop is laid out from rank 1 downward,
        /// outcomesFromBottom from the last rank upward.
        /// </summary>
        public class PhaseOutcomes {
            public List<PhaseOutcome> outcomesFromTop = new List<CompetitionData.PhaseOutcome>();
            public List<PhaseOutcome> outcomesFromBottom = new List<CompetitionData.PhaseOutcome>();

            public PhaseOutcomes() {
            }

            /// <summary>
            /// Walks the top blocks from rank 1, then the bottom blocks from numRanks, and returns
            /// None for ranks in neither. E.g. top [2 Promotion, 2 PossiblePromotion], bottom [3
            /// Relegation] and numRanks 20 give ranks 1-2 Promotion, 3-4 PossiblePromotion, 18-20
            /// Relegation and 5-17 None.
            /// </summary>
            public SameCompetitionOutcome GetOutcome(int rank, int numRanks) {

                int cur = 1;
                for (int i = 0; i < outcomesFromTop.Count; i++) {

                    PhaseOutcome outcome = outcomesFromTop[i];
                    if (rank <= cur + outcome.numRanks - 1) {
                        return outcome.outcome;
                    }
                    cur += outcome.numRanks;
                }

                // The bottom walk starts at numRanks, the group size the caller supplies; where
                // top and bottom blocks overlap, the top block wins because it is checked first.
                cur = numRanks;
                for (int i = 0; i < outcomesFromBottom.Count; i++) {

                    PhaseOutcome outcome = outcomesFromBottom[i];
                    if (rank >= cur - outcome.numRanks + 1) {
                        return outcome.outcome;
                    }
                    cur -= outcome.numRanks;
                }

                return SameCompetitionOutcome.None;
            }
        }

    }
}

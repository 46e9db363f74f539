/*
 * Keeps pre-generated Competition objects in one process-wide instance, keyed by competition hash
 * and then by version. DoGenerateCompetitionInstance in MatchesGeneration consults it before
 * quick-simulating a past competition.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    //We use MatchesGenerationEvaluator instance to keep consistency in ManagementDataManager's competitions during the process of 
    //calendar generation, minimizing the number of complete reloads.
    public class MatchesGenerationEvaluator
    {
        /// <summary>
        /// Created and initialised once by the static constructor.
        /// </summary>
        private static readonly MatchesGenerationEvaluator instance;
        public Dictionary<int, CompetitionVersions> competitions = new Dictionary<int, CompetitionVersions>();

        private MatchesGenerationEvaluator()
        {
        }

        static MatchesGenerationEvaluator()
        {
            instance = new MatchesGenerationEvaluator();
            instance.Init();
        }

        public static MatchesGenerationEvaluator Instance
        {
            get
            {
                return instance;
            }
        }

        private void Init()
        {
        }

        /// <summary>
        /// Creates the per-id version container on first use, then stores the competition under
        /// version.
        /// </summary>
        public void SetCompetition(int competitionId, Competition competition, int version)
        {
            if (!this.competitions.ContainsKey(competitionId))
            {
                this.competitions.Add(competitionId, new CompetitionVersions());
            }
            this.competitions[competitionId].SetCompetition(version, competition);
        }

        /// <summary>
        /// Returns null when nothing was stored for this id. Lookup by version is left to
        /// CompetitionVersions.
        /// </summary>
        public Competition GetCompetition(int competitionId, int version)
        {
            if (this.competitions.ContainsKey(competitionId))
            {
                return this.competitions[competitionId].GetCompetition(version);
            }
            return null;
        }

        /// <summary>
        /// Drops all stored competitions, so later lookups return null until SetCompetition runs
        /// again.
        /// </summary>
        public void Reset()
        {
            competitions.Clear();
        }
    }
}

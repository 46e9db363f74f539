/*
 * Hooks the main player's completed-competition and completed-match events so that each one
 * enables the manager's EndCompetition or EndMatch extractor, which LifeEventsManager.Init
 * registers disabled. Init subscribes and Reset unsubscribes, both guarded by the initialized
 * flag, so handlers are added once and removed only if they were added.
 */
using UnityEngine;

namespace LifeEvents
{
    /// <summary>
    /// This class is responsible to listen to Match and Competition events and enables the
    /// matching extractors of the LifeEventsManager.
    /// </summary>
    public class LifeEventsMatchListener
    {
        private bool initialized;
        public LifeEventsMatchListener()
        {

        }

        /// <summary>
        /// Reads MainPlayer at call time, so MainPlayer must be set before Init runs.
        /// </summary>
        public void Init()
        {
            if (!initialized)
            {
                initialized = true;
                FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition += HandleOnCompletedCompetition;
                FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
            }
        }

        public void Reset()
        {
            if (initialized)
            {
                initialized = false;
                FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition -= HandleOnCompletedCompetition;
                FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch -= HandleOnCompletedMatch;
            }
        }

        /// <summary>
        /// The handlers ignore their arguments; each one only enables a single extractor, so later
        /// extraction from it can yield events.
        /// </summary>
        private void HandleOnCompletedCompetition (FootballManagement.TeamId playerTeam, int competitionId)
        {
            LifeEventsManager.Instance.EnableExtractor(StaticConf.LifeEvents.ExtractorId.EndCompetition);
        }

        private void HandleOnCompletedMatch (FootballManagement.MatchSimulationType simulationType, FootballManagement.Match match)
        {
            LifeEventsManager.Instance.EnableExtractor(StaticConf.LifeEvents.ExtractorId.EndMatch);
        }

        private void OnDestroy()
        {
            Reset();
        }
    }
}

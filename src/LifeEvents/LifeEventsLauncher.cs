/*
 * Turns game notifications into life-event extractions. Init subscribes once to the menu
 * observable and to main-player changes, and hooks the current player's item, consumable, staff,
 * competition, match and contract events; Reset removes those hooks. Every trigger goes through
 * BeginEventsFrom or BeginEventsWithTags. These ask LifeEventsManager for events, begin whatever
 * it returns and report how many began. A menu content change runs four extractors in sequence and
 * uses the mandatory and conclusive counts to decide on a tag-based fallback.
 */
using FootballManagement;
using UnityEngine;


namespace LifeEvents
{
    public class LifeEventsLauncher : MonoBehaviour, System.IObserver<UIMenu.MenuContentInfo>
    {
        private System.IDisposable unsubscriber;
        /// <summary>
        /// Guards Init and Reset, so hooks are added once and removed only after being added.
        /// </summary>
        private bool initialized = false;

        public void Init()
        {
            if (!initialized)
            {
                initialized = true;
                unsubscriber = UIController.Menu.Subscribe(this);

                ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
                // Called directly so the current main player is hooked without waiting for a
                // change notification.
                HandleOnMainPlayerChange();
            }
        }

        public void Reset()
        {
            if (initialized)
            {
                initialized = false;
                // Disposing the subscription ends menu notifications, so OnNext stops being
                // called.
                unsubscriber.Dispose();

                ManagementDataManager.GetInstance().OnMainPlayerChange -= HandleOnMainPlayerChange;
                ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate -= HandleOnItemAddedUpdate;
				ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate -= HandleOnConsumableUpdate;
				ManagementDataManager.GetInstance().MainPlayer.OnStaffUpdate -= HandleOnStaffUpdate;
				ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition -= HandleOnCompletedCompetition;
				ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch -= HandleOnCompletedMatch;
				ManagementDataManager.GetInstance().MainPlayer.OnCompetitionOutOfScope -= HandleOnCompetitionOutOfScope;
				ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate -= HandleOnContractUpdate;
            }
        }

        private void HandleOnMainPlayerChange()
        {
            // Hooks the player that MainPlayer returns at the time of the call.
            ManagementDataManager.GetInstance().MainPlayer.OnItemAddedUpdate += HandleOnItemAddedUpdate;
            ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += HandleOnConsumableUpdate;
            ManagementDataManager.GetInstance().MainPlayer.OnStaffUpdate += HandleOnStaffUpdate;
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition += HandleOnCompletedCompetition;
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
            ManagementDataManager.GetInstance().MainPlayer.OnCompetitionOutOfScope += HandleOnCompetitionOutOfScope;
            ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += HandleOnContractUpdate;
        }

        private void HandleOnStaffUpdate(PlayerData.PlayerStaffElement staffType)
        {
            BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.Story);
        }

        private void HandleOnConsumableUpdate(PlayerData.ConsumableUpdateType updateType, int consumableId)
        {
            // Removals and other update types begin nothing.
            if (updateType == PlayerData.ConsumableUpdateType.Added)
            {
                BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.Story);
            }
        }

        private void HandleOnItemAddedUpdate(int itemId)
        {
            BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.Story);
        }

        /// <summary>
        /// Linear scan of the configured menu content ids.
        /// </summary>
        bool IsContentEnabled(int contentId)
        {
            for (int i = 0; i < StaticConf.LifeEvents.ENABLED_MENU_CONTENTS.Length; ++i)
            {
                if (StaticConf.LifeEvents.ENABLED_MENU_CONTENTS[i] == contentId)
                    return true;
            }
            return false;
        }

        public void OnNext(UIMenu.MenuContentInfo contentInfo)
        {
            // Only ChangeContent notifications for a listed content id trigger extraction; other
            // info types are ignored.
            if (contentInfo.menuContentInfo == UIMenu.MenuContentInfoType.ChangeContent 
                && IsContentEnabled(contentInfo.menuContent)) 
            {
                BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.Story);
                BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.Tutorial);
                // Only the mandatory and conclusive counts are kept, so story and tutorial results
                // do not affect the fallback.
                int mandatoryEvents = BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.Mandatory);
                int conclusiveEvents = BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.Conclusive);

                // The && short-circuits, so ExaustPage is asked only when neither mandatory nor
                // conclusive began anything. For example, counts 0 and 0 with ExaustPage true run
                // the tag extraction, while a mandatory count of 1 skips both.
                if (mandatoryEvents + conclusiveEvents <= 0 && LifeEventsManager.Instance.ExaustPage(contentInfo.menuContent))
                {
                    // Extraction by tag mask rather than by extractor id; the count it returns is
                    // discarded here.
                    BeginEventsWithTags(65536);
                }
            }
        }

        public void OnCompleted() { }
        public void OnError(System.Exception e) { }

        private void HandleOnCompletedCompetition(TeamId playerTeam, int competitionId)
        {
            // Unlike the out-of-scope and match handlers, this one extracts without enabling the
            // extractor first.
            BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.EndCompetition);
        }

        private void HandleOnCompetitionOutOfScope(CompetitionData competition, int year)
        {
            // The extractor is enabled before extraction, so the extraction that follows sees it
            // enabled.
            LifeEventsManager.Instance.EnableExtractor(StaticConf.LifeEvents.ExtractorId.EndCompetition);
            BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.EndCompetition);
        }

        private void HandleOnCompletedMatch(MatchSimulationType simulationType, Match match)
        {
            LifeEventsManager.Instance.EnableExtractor(StaticConf.LifeEvents.ExtractorId.EndMatch);
            BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.EndMatch);
        }

        private void HandleOnContractUpdate(PlayerData.ContractChangeType changeType, PlayerContract contract)
        {
            // Only signing with or leaving a club clears the gambling cache keys. Contractor throws
            // if Contractor is not a Team.
            if (changeType == PlayerData.ContractChangeType.Signed || changeType == PlayerData.ContractChangeType.ExpiredDueToOtherSigned)
            {
                var team = contract.Contractor;
                if (team.Data.Type == TeamType.Club)
                {
                    LifeEventsCache.UnsetKey(StaticConf.LifeEvents.CacheKeys.Gambling.AllKeys);
                }
            }
        }

        private int BeginEventsWithTags(int tagMask)
        {
            LifeEvent[] inEffectEvents = null;
            // Events begin only on an Available result; any other result returns 0 without reading
            // the out array.
            if (LifeEventsManager.Instance.ExtractEventWithTags(tagMask, out inEffectEvents) == LifeEventsError.Available)
            {
                LifeEventsManager.Instance.BeginEvents(inEffectEvents);
                return inEffectEvents.Length;
            }
            return 0;
        }

        private int BeginEventsFrom(int extractorId)
        {
            LifeEvent[] inEffectEvents = null;
            if (LifeEventsManager.Instance.ExtractEventFrom(extractorId, out inEffectEvents) == LifeEventsError.Available)
            {
                LifeEventsManager.Instance.BeginEvents(inEffectEvents);
                // The count feeds the fallback decision in OnNext; the other callers ignore it.
                return inEffectEvents.Length;
            }
            return 0;
        }

        private void OnDestroy()
        {
            // Drops the hooks when the component is destroyed; Reset does nothing if Init never
            // ran.
            Reset();
        }
    }
}

/*
 * Collects the effects of a life-event choice. Stat changes, money, energy, item ids and captain
 * flags sit in public fields, while queued actions are recorded by methods into private lists and
 * read back as array copies. Nothing here applies an effect, so the only thing call order changes
 * is the order of entries within each list. The Disable helpers reduce to InvalidateTimestamp with
 * fixed names, which queue the same name for both revert and increase. Training is a flag and a
 * skill type, and both are set in one call.
 */
using System.Collections.Generic;
using FootballManagement;

namespace LifeEvents
{

    public class LifeEventChoiceInfo
    {
        public string ID;

        /// <summary>
        /// Plain per-choice values, left at the type default (0, false or null) unless the event
        /// data assigns them.
        /// </summary>
        public TeamId AffectedTeamId;
        public float CoachRel;
        public float TeamRel;
        public float FanRel;
        public float SponsorRel;
        public int Money;
        public float Energy;
        public int ItemRepairedID;
        public int ItemLostID;
        public int ForceContractID;
        public bool AquireCaptainStatus;
        public bool LostCaptainStatus;

        /// <summary>
        /// Unlike the other numeric fields, these three start at -1, not 0.
        /// </summary>
        public float ContractOfferBonus = -1;
        public int ContractPrestigeBonus = -1;
        public int TutorialID = -1;

        public string CreateLocalPref;
        public string DeleteLocalPref;

        public string OpenMenuPage;
        public string OpenShopPage;

        /// <summary>
        /// Lists are never deduplicated, so calling LockContent("a") twice gives ContentsToLock two
        /// "a" entries.
        /// </summary>
        List<string> contentsToLock = new List<string>();
        List<string> contentsToUnlock = new List<string>();
        bool training;

        /// <summary>
        /// ToArray builds a new array on each read, so editing the result leaves the queued list as
        /// it was.
        /// </summary>
        public string[] ContentsToLock { get { return contentsToLock.ToArray(); } }
        public string[] ContentsToUnlock { get { return contentsToUnlock.ToArray(); } }

        public void LockContent(string contentId)
        {
            contentsToLock.Add(contentId);
        }

        public void UnlockContent(string contentId)
        {
            contentsToUnlock.Add(contentId);
        }

        /// <summary>
        /// Only ScheduleTraining sets the flag, and it sets the skill in the same step.
        /// TrainingSkillType stays at its default until then.
        /// </summary>
        public bool ScheduledTraining { get { return training; } }
        public Utils.SkillType TrainingSkillType { get; private set; }

        public void ScheduleTraining(Utils.SkillType skillType)
        {
            training = true;
            TrainingSkillType = skillType;
        }

        /// <summary>
        /// These names match the timestamps that LifeEventDefaultRequirements' CheckPlayed and
        /// Check...EventsAvailables helpers test.
        /// </summary>
        public void DisableRandomEvents()
        {
            InvalidateTimestamp("random_event_timestamp");
        }

        public void DisableAfterMatchEvents()
        {
            InvalidateTimestamp("match_timestamp");
        }

        public void DisableAfterClubMatchEvents()
        {
            InvalidateTimestamp("club_match_timestamp");
        }

        public void DisableAfterNationalMatchEvents()
        {
            InvalidateTimestamp("national_match_timestamp");
        }

        public void DisablePreMatchEvents()
        {
            InvalidateTimestamp("prematch_timestamp");
        }

        public void DisablePostMatchEvents()
        {
            InvalidateTimestamp("postmatch_timestamp");
        }

        /// <summary>
        /// SetTimestamp stores a name with an explicit value. The other three lists store names
        /// only.
        /// </summary>
        List<CacheKey> timestampsToSet = new List<CacheKey>();
        List<string> timestampsToIncrease = new List<string>();
        List<string> timestampsToRevert = new List<string>();
        List<string> timestampsToAlign = new List<string>();

        public CacheKey[] TimestampsToSet { get { return timestampsToSet.ToArray(); } }
        public string[] TimestampsToIncrease { get { return timestampsToIncrease.ToArray(); } }
        public string[] TimestampsToRevert { get { return timestampsToRevert.ToArray(); } }
        public string[] TimestampsToAlign { get { return timestampsToAlign.ToArray(); } }

        /// <summary>
        /// The int value is stored in CacheKey's object field, so a reader must unbox it as int.
        /// </summary>
        public void SetTimestamp(string timestamp, int value)
        {
            timestampsToSet.Add(new CacheKey(timestamp, value));
        }

        /// <summary>
        /// Adds the name to both the revert and the increase list. For example,
        /// InvalidateTimestamp("match_timestamp") leaves one entry in each, and RevertTimestamp
        /// alone would add only the first.
        /// </summary>
        public void InvalidateTimestamp(string timestamp)
        {
            timestampsToRevert.Add(timestamp);
            timestampsToIncrease.Add(timestamp);
        }

        public void RevertTimestamp(string timestamp)
        {
            timestampsToRevert.Add(timestamp);
        }

        public void AlignTimestamp(string timestamp)
        {
            timestampsToAlign.Add(timestamp);
        }

        /// <summary>
        /// Keys to create carry a value of any type. Keys to remove carry only the name.
        /// </summary>
        List<CacheKey> cacheKeysToCreate = new List<CacheKey>();
        List<string> cacheKeysToRemove = new List<string>();

        public CacheKey[] CacheKeysToCreate { get { return cacheKeysToCreate.ToArray(); } }
        public string[] CacheKeysToRemove { get { return cacheKeysToRemove.ToArray(); } }

        public void CreateCacheKey(string key, object val)
        {
            cacheKeysToCreate.Add(new CacheKey(key, val));
        }

        public void RemoveCacheKey(string key)
        {
            cacheKeysToRemove.Add(key);
        }


        /// <summary>
        /// Immutable name and progress pair. UpdateStoryline queues one for each call.
        /// </summary>
        public class Storyline
        {
            public readonly string name;
            public readonly int progress;

            public Storyline(string name, int progress)
            {
                this.name = name;
                this.progress = progress;
            }
        }

        /// <summary>
        /// Immutable key and value pair, shared by the cache-key and timestamp queues.
        /// </summary>
        public class CacheKey
        {
            public readonly string key;
            public readonly object val;

            public CacheKey(string key, object val)
            {
                this.key = key;
                this.val = val;
            }
        }

        List<Storyline> storylinesToUpdate = new List<Storyline>();

        public Storyline[] StorylinesToUpdate { get { return storylinesToUpdate.ToArray(); } }

        public void UpdateStoryline(string name, int progress)
        {
            storylinesToUpdate.Add(new Storyline(name, progress));
        }

        /// <summary>
        /// A public field outside the queued lists, left at 0 unless assigned.
        /// </summary>
        public int Injury;

        List<int> extractorsToEnable = new List<int>();
        List<int> extractorsToDisable = new List<int>();

        public int[] ExtractorsToEnable { get { return extractorsToEnable.ToArray(); } }
        public int[] ExtractorsToDisable { get { return extractorsToDisable.ToArray(); } }

        /// <summary>
        /// Ids are queued as given, and nothing checks for the same id appearing in both the enable
        /// and disable lists.
        /// </summary>
        public void EnableExtracor(int extractorId)
        {
            extractorsToEnable.Add(extractorId);
        }

        public void DisableExtractor(int extractorId)
        {
            extractorsToDisable.Add(extractorId);
        }
    }
}

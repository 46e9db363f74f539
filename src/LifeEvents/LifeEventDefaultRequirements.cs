/*
 * Describes the conditions a life event needs before LifeEventsCheck.CheckDefaultRequirements
 * judges it. Each scalar setter stores a target value, raises its matching Required flag and adds
 * one to the inherited TotalRequirements, so the flags mark which conditions were assigned at all.
 * List-like conditions (FSM states, timestamps, storyline progress) are added through Check
 * methods, each with its own counting rule. ResetRequirements clears every flag and the
 * collections but leaves the scalar target values in place.
 */
using FootballManagement;
using System.Collections.Generic;

namespace LifeEvents
{

    /// <summary>
    /// Instances start with every Required flag false and every collection empty. Only the setters
    /// and Check methods below change them.
    /// </summary>
    public class LifeEventDefaultRequirements : LifeEventBaseRequirements
    {
        /// <summary>
        /// Nothing is initialised here. Requirements come only from later property assignments and
        /// Check calls.
        /// </summary>
        public LifeEventDefaultRequirements()
        { }

        #region Public Properties

        /// <summary>
        /// Private setters mean these flags change only through the value setters, the Check
        /// methods, or ResetRequirements.
        /// </summary>
        public bool RequiredCoachRelation { get; private set; }
        public bool RequiredTeamRelation { get; private set; }
        public bool RequiredFanRelation { get; private set; }
        public bool RequiredEquipTypeAvail { get; private set; }
        public bool RequiredEquipTypeNotAvail { get; private set; }
        public bool RequiredHouseLevel { get; private set; }
        public bool RequiredCarLevel { get; private set; }
        public bool RequiredClothLevel { get; private set; }
        public bool RequiredPlaneLevel { get; private set; }
        public bool RequiredPrestigeLevel { get; private set; }
        public bool RequiredLifestyleLevel { get; private set; }
        public bool RequiredProfessionalTeam { get; private set; }
        public bool RequiredInitialLeagueLevel { get; private set; }
        public bool RequiredTeamSameCountry { get; private set; }
        public bool RequiredEndOfSeason { get; private set; }
        public bool RequiredWonLastMatch { get; private set; }
        public bool RequiredLostLastMatch { get; private set; }
        public bool RequiredWonLastMatchWithInvolvedTeam { get; private set; }
        public bool RequiredLostLastMatchWithInvolvedTeam { get; private set; }
        public bool RequiredLastMatchPlayedWithClub { get; private set; }
        public bool RequiredLastMatchPlayedWithNational { get; private set; }
        public bool RequiredLastMatchPlayedWithInvolvedTeam { get; private set; }
        public bool RequiredCaptainStatus { get; private set; }
        public bool RequiredChance { get; private set; }
        public bool RequiredContentId { get; private set; }
        public bool RequiredLocalPrefExists { get; private set; }
        public bool RequiredLocalPrefNotExists { get; private set; }
        public bool RequiredCacheKeyExists { get; private set; }
        public bool RequiredCacheKeyNotExists { get; private set; }
        public bool RequiredUpdatedTimestamps { get; private set; }
        public bool RequiredFsmStates { get; private set; }
        public bool RequiredNewSponsorsAvailable { get; private set; }
        public bool RequiredNewContractsAvailable { get; private set; }
        public bool RequiredStorylineProgressionAt { get; private set; }
        public bool RequiredStorylineProgressionAfter { get; private set; }
        public bool RequiredStorylineProgressionBefore { get; private set; }
        public bool RequiredPlayerLevel { get; private set; }
        public bool RequiredPlayerEnergy { get; private set; }
        public bool RequiredTutorialMatchStep { get; private set; }
        public bool RequiredTutorialMatchValidOutcome { get; private set; }
        public bool RequiredTutorialMatchTag { get; private set; }
        public bool RequiredTutorialMatchId { get; private set; }

        /// <summary>
        /// These flags follow the same pattern as the ones above, and ResetRequirements clears them
        /// as well.
        /// </summary>
        public bool RequiredConvocationStatus { get; private set; }
        public bool RequiredTeamType { get; private set; }
        public bool RequiredMatchManStatus { get; private set; }
        public bool RequiredPlayerPerformance { get; private set; }
        public bool RequiredWind { get; private set; }
        public bool RequiredPlayerInjuryStatus { get; private set; }
        public bool RequiredPlayerHaveSupercar { get; private set; }
        public bool RequiredTeamLostTwice { get; private set; }
        public bool RequiredScheduledNationalTeamMatch { get; private set; }
        public bool RequiredScheduledClubTeamMatch { get; private set; }
        public bool RequiredScheduledMatchConvocation { get; private set; }
        public bool RequiredPlayedFirstMatch { get; private set; }
        #endregion

        /// <summary>
        /// Backing fields hold the target values. Until a setter runs they keep the type default,
        /// and the matching Required flag stays false.
        /// </summary>
        int houseLevel;
        int carLevel;
        int clothLevel;
        int planeLevel;
        float coachRelation;
        float teamRelation;
        float fanRelation;
        ItemType equipTypeAvailable;
        ItemType equipTypeNotAvailable;
        int prestigeLevel;
        int lifestyleLevel;
        bool professionalTeam;
        int initialLeagueLevel;
        bool teamSameCountry;
        bool endOfSeason;
        bool wonLastMatch;
        bool lostLastMatch;
        bool wonLastMatchWithInvolvedTeam;
        bool lostLastMatchWithInvolvedTeam;
        bool lastMatchPlayedWithClub;
        bool lastMatchPlayedWithNational;
        bool lastMatchPlayedWithInvolvedTeam;
        bool isCaptain;
        float chance;
        int contentId;
        string localPrefExists;
        string localPrefNotExists;
        string cacheKeyExists;
        string cacheKeyNotExists;
        bool newContractsAvailable;
        bool newSponsorsAvailable;
        int playerLevel;
        float playerEnergy;
        int tutorialMatchStep;
        bool tutorialMatchValidOutcome;
        string tutorialMatchTag;
        int tutorialMatchId;
        bool isConvocated;
        TeamType teamType;
        bool isMatchMan;
        float playerPerformance;
        bool windPresent;
        bool playerInjuried;
        bool haveSuperCar;
        bool lostTwice;
        bool scheduledNationalTeamMatch;
        bool scheduledClubTeamMatch;
        bool scheduledMatchConvocation;
        bool playedFirstMatch;
        /// <summary>
        /// These collections gather several targets for one condition kind. They are cleared, not
        /// replaced, by ResetRequirements.
        /// </summary>
        List<string> updatedTimestamps = new List<string>();
        List<string> fsmStates = new List<string>();
        /// <summary>
        /// Keyed by storyline name, so each storyline has at most one target per kind (at, after,
        /// before).
        /// </summary>
        Dictionary<string, int> storylineProgressionAt = new Dictionary<string, int>();
        Dictionary<string, int> storylineProgressionAfter = new Dictionary<string, int>();
        Dictionary<string, int> storylineProgressionBefore = new Dictionary<string, int>();

        /// <summary>
        /// Assigning any value, even 0, marks the condition as required. For example, CoachRelation
        /// = 0 sets coachRelation to 0, RequiredCoachRelation to true and adds 1 to
        /// TotalRequirements.
        /// </summary>
        public float CoachRelation
        {
            get { return coachRelation; }
            set
            {
                coachRelation = value;
                RequiredCoachRelation = true;
                TotalRequirements++;
            }
        }

        public float TeamRelation
        {
            get { return teamRelation; }
            set
            {
                teamRelation = value;
                RequiredTeamRelation = true;
                TotalRequirements++;
            }
        }

        public float FanRelation
        {
            get { return fanRelation; }
            set
            {
                fanRelation = value;
                RequiredFanRelation = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// The four item-level properties (house, car, cloth, plane) are independent, and each adds
        /// its own requirement.
        /// </summary>
        public int HouseLevel
        {
            get { return houseLevel; }
            set
            {
                houseLevel = value;
                RequiredHouseLevel = true;
                TotalRequirements++;
            }
        }

        public int CarLevel
        {
            get { return carLevel; }
            set
            {
                carLevel = value;
                RequiredCarLevel = true;
                TotalRequirements++;
            }
        }

        public int ClothLevel
        {
            get { return clothLevel; }
            set
            {
                clothLevel = value;
                RequiredClothLevel = true;
                TotalRequirements++;
            }
        }

        public int PlaneLevel
        {
            get { return planeLevel; }
            set
            {
                planeLevel = value;
                RequiredPlaneLevel = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Prestige and lifestyle levels are separate conditions with separate flags and counts.
        /// </summary>
        public int PrestigeLevel
        {
            get { return prestigeLevel; }
            set
            {
                prestigeLevel = value;
                RequiredPrestigeLevel = true;
                TotalRequirements++;
            }
        }

        public int LifestyleLevel
        {
            get { return lifestyleLevel; }
            set
            {
                lifestyleLevel = value;
                RequiredLifestyleLevel = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Its flag is named RequiredEquipTypeAvail, not after the property.
        /// </summary>
        public ItemType EquipTypeAvailable
        {
            get { return equipTypeAvailable; }
            set
            {
                equipTypeAvailable = value;
                RequiredEquipTypeAvail = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// May be set together with EquipTypeAvailable, and each then counts as its own
        /// requirement.
        /// </summary>
        public ItemType EquipTypeNotAvailable
        {
            get { return equipTypeNotAvailable; }
            set
            {
                equipTypeNotAvailable = value;
                RequiredEquipTypeNotAvail = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// For bool conditions, the stored value is the target. ProfessionalTeam = false still
        /// raises the flag and counts, asking for the false case.
        /// </summary>
        public bool ProfessionalTeam
        {
            get { return professionalTeam; }
            set
            {
                professionalTeam = value;
                RequiredProfessionalTeam = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Stores an int target, and its flag is raised as soon as it is assigned.
        /// </summary>
        public int InitialLeagueLevel
        {
            get { return initialLeagueLevel; }
            set
            {
                initialLeagueLevel = value;
                RequiredInitialLeagueLevel = true;
                TotalRequirements++;
            }
        }

        public bool TeamSameCountry
        {
            get { return teamSameCountry; }
            set
            {
                teamSameCountry = value;
                RequiredTeamSameCountry = true;
                TotalRequirements++;
            }
        }

        public bool EndOfSeason
        {
            get { return endOfSeason; }
            set
            {
                endOfSeason = value;
                RequiredEndOfSeason = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// WonLastMatch and LostLastMatch are separate conditions, and assigning both adds 2 to
        /// TotalRequirements.
        /// </summary>
        public bool WonLastMatch
        {
            get { return wonLastMatch; }
            set
            {
                wonLastMatch = value;
                RequiredWonLastMatch = true;
                TotalRequirements++;
            }
        }

        public bool LostLastMatch
        {
            get { return lostLastMatch; }
            set
            {
                lostLastMatch = value;
                RequiredLostLastMatch = true;
                TotalRequirements++;
            }
        }

        public bool LastMatchPlayedWithClub
        {
            get { return lastMatchPlayedWithClub; }
            set
            {
                lastMatchPlayedWithClub = value;
                RequiredLastMatchPlayedWithClub = true;
                TotalRequirements++;
            }
        }

        public bool LastMatchPlayedWithNational
        {
            get { return lastMatchPlayedWithNational; }
            set
            {
                lastMatchPlayedWithNational = value;
                RequiredLastMatchPlayedWithNational = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// These variants concern the involved team rather than the last match in general, and each
        /// has its own flag.
        /// </summary>
        public bool WonLastMatchWithInvolvedTeam
        {
            get { return wonLastMatchWithInvolvedTeam; }
            set
            {
                wonLastMatchWithInvolvedTeam = value;
                RequiredWonLastMatchWithInvolvedTeam = true;
                TotalRequirements++;
            }
        }

        public bool LostLastMatchWithInvolvedTeam
        {
            get { return lostLastMatchWithInvolvedTeam; }
            set
            {
                lostLastMatchWithInvolvedTeam = value;
                RequiredLostLastMatchWithInvolvedTeam = true;
                TotalRequirements++;
            }
        }

        public bool LastMatchPlayedWithInvolvedTeam
        {
            get { return lastMatchPlayedWithInvolvedTeam; }
            set
            {
                lastMatchPlayedWithInvolvedTeam = value;
                RequiredLastMatchPlayedWithInvolvedTeam = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Backed by isCaptain. The getter returns the target, not the player's live captain state.
        /// </summary>
        public bool CaptainStatus
        {
            get { return isCaptain; }
            set
            {
                isCaptain = value;
                RequiredCaptainStatus = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Stores the chance value as given. No range is enforced here.
        /// </summary>
        public float Chance
        {
            get { return chance; }
            set
            {
                chance = value;
                RequiredChance = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Content id target, raised and counted like the other scalars.
        /// </summary>
        public int ContentId
        {
            get { return contentId; }
            set
            {
                contentId = value;
                RequiredContentId = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// The string is stored as given, including null, and the assignment still raises the flag
        /// and counts.
        /// </summary>
        public string LocalPrefExists
        {
            get { return localPrefExists; }
            set
            {
                localPrefExists = value;
                RequiredLocalPrefExists = true;
                TotalRequirements++;
            }
        }

        public string LocalPrefNotExists
        {
            get { return localPrefNotExists; }
            set
            {
                localPrefNotExists = value;
                RequiredLocalPrefNotExists = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// The exists and not-exists checks are separate conditions with separate flags, so both
        /// may be set at once.
        /// </summary>
        public string CacheKeyExists
        {
            get { return cacheKeyExists; }
            set
            {
                cacheKeyExists = value;
                RequiredCacheKeyExists = true;
                TotalRequirements++;
            }
        }

        public string CacheKeyNotExists
        {
            get { return cacheKeyNotExists; }
            set
            {
                cacheKeyNotExists = value;
                RequiredCacheKeyNotExists = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Each distinct state adds one to TotalRequirements. For example, CheckFsmState("A"),
        /// ("B"), ("A") leaves [A, B] and adds 2, because the repeated "A" is ignored.
        /// </summary>
        public void CheckFsmState(string state)
        {
            if (!fsmStates.Contains(state))
            {
                fsmStates.Add(state);
                RequiredFsmStates = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Returns a copy, so callers cannot add states without going through CheckFsmState.
        /// </summary>
        public string[] FsmStates
        {
            get { return fsmStates.ToArray(); }
        }

        /// <summary>
        /// Contracts and sponsors availability are counted separately, one requirement each.
        /// </summary>
        public bool NewContractsAvailable
        {
            get { return newContractsAvailable; }
            set
            {
                newContractsAvailable = value;
                RequiredNewContractsAvailable = true;
                TotalRequirements++;
            }
        }

        public bool NewSponsorsAvailable
        {
            get { return newSponsorsAvailable; }
            set
            {
                newSponsorsAvailable = value;
                RequiredNewSponsorsAvailable = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// The whole timestamp list counts as one requirement, unlike FSM states. For example,
        /// CheckPlayedMatch then CheckPlayedClubMatch stores two names but adds only 1 to
        /// TotalRequirements.
        /// </summary>
        public void CheckValidTimestamp(string timestamp)
        {
            // A repeated name is ignored entirely, so it neither duplicates nor re-counts.
            if (!updatedTimestamps.Contains(timestamp))
            {
                updatedTimestamps.Add(timestamp);
                RequiredUpdatedTimestamps = true;
                // The count increases only when the first name is added. After ResetRequirements
                // empties the list, the next name counts again.
                if (updatedTimestamps.Count == 1)
                    TotalRequirements++;
            }
        }

        /// <summary>
        /// Returns a copy of the names, in the order they were first checked.
        /// </summary>
        public string[] UpdatedTimestamp
        {
            get { return updatedTimestamps.ToArray(); }
        }

        /// <summary>
        /// A repeated storyline overwrites its target. For example, At("x",2), At("y",3), At("x",5)
        /// leaves {x:5, y:3} and adds 1 in total.
        /// </summary>
        public void CheckStorylineProgressAt(string storyline, int progress)
        {
            // The overwrite branch avoids the exception that Dictionary.Add throws on a duplicate
            // key.
            if (!storylineProgressionAt.ContainsKey(storyline))
                storylineProgressionAt.Add(storyline, progress);
            else storylineProgressionAt[storyline] = progress;

            // Counting is once per kind. The flag is the guard, and once ResetRequirements clears
            // it the next call counts again.
            if (!RequiredStorylineProgressionAt)
            {
                RequiredStorylineProgressionAt = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Same rules as CheckStorylineProgressAt, applied to the after-targets.
        /// </summary>
        public void CheckStorylineProgressAfter(string storyline, int progress)
        {
            if (!storylineProgressionAfter.ContainsKey(storyline))
                storylineProgressionAfter.Add(storyline, progress);
            else storylineProgressionAfter[storyline] = progress;

            if (!RequiredStorylineProgressionAfter)
            {
                RequiredStorylineProgressionAfter = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Same rules again, applied to the before-targets.
        /// </summary>
        public void CheckStorylineProgressBefore(string storyline, int progress)
        {
            if (!storylineProgressionBefore.ContainsKey(storyline))
                storylineProgressionBefore.Add(storyline, progress);
            else storylineProgressionBefore[storyline] = progress;

            if (!RequiredStorylineProgressionBefore)
            {
                RequiredStorylineProgressionBefore = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Unlike the array getters, these return the live dictionaries. Changes made through them
        /// alter the targets without touching the flags or TotalRequirements.
        /// </summary>
        public Dictionary<string, int> StorylineProgressionAt
        {
            get { return storylineProgressionAt; }
        }

        public Dictionary<string, int> StorylineProgressionAfter
        {
            get { return storylineProgressionAfter; }
        }

        public Dictionary<string, int> StorylineProgressionBefore
        {
            get { return storylineProgressionBefore; }
        }

        /// <summary>
        /// Player level and energy targets are counted one each when assigned.
        /// </summary>
        public int PlayerLevel
        {
            get { return playerLevel; }
            set
            {
                playerLevel = value;
                RequiredPlayerLevel = true;
                TotalRequirements++;
            }
        }

        public float PlayerEnergy
        {
            get { return playerEnergy; }
            set
            {
                playerEnergy = value;
                RequiredPlayerEnergy = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// The four tutorial-match conditions (step, outcome, tag, id) are independent, and each
        /// adds one requirement.
        /// </summary>
        public int TutorialMatchStep
        {
            get { return tutorialMatchStep; }
            set
            {
                tutorialMatchStep = value;
                RequiredTutorialMatchStep = true;
                TotalRequirements++;
            }
        }

        public bool TutorialMatchValidOutcome
        {
            get { return tutorialMatchValidOutcome; }
            set
            {
                tutorialMatchValidOutcome = value;
                RequiredTutorialMatchValidOutcome = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// A string target, stored as given.
        /// </summary>
        public string TutorialMatchTag
        {
            get { return tutorialMatchTag; }
            set
            {
                tutorialMatchTag = value;
                RequiredTutorialMatchTag = true;
                TotalRequirements++;
            }
        }

        public int TutorialMatchId
        {
            get { return tutorialMatchId; }
            set
            {
                tutorialMatchId = value;
                RequiredTutorialMatchId = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Backed by isConvocated. Assigning false still makes convocation status a requirement.
        /// </summary>
        public bool ConvocationStatus
        {
            get { return isConvocated; }
            set
            {
                isConvocated = value;
                RequiredConvocationStatus = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// The property shares the name of its TeamType enum type. The value is stored in teamType.
        /// </summary>
        public TeamType TeamType
        {
            get { return teamType; }
            set
            {
                teamType = value;
                RequiredTeamType = true;
                TotalRequirements++;
            }
        }

        public bool MatchManStatus
        {
            get { return isMatchMan; }
            set
            {
                isMatchMan = value;
                RequiredMatchManStatus = true;
                TotalRequirements++;
            }
        }

        public float PlayerPerformance
        {
            get { return playerPerformance; }
            set
            {
                playerPerformance = value;
                RequiredPlayerPerformance = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Raises the flag named RequiredWind.
        /// </summary>
        public bool WindPresent
        {
            get { return windPresent; }
            set
            {
                windPresent = value;
                RequiredWind = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Raises the flag named RequiredPlayerInjuryStatus.
        /// </summary>
        public bool PlayerInjuried
        {
            get { return playerInjuried; }
            set
            {
                playerInjuried = value;
                RequiredPlayerInjuryStatus = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Raises RequiredPlayerHaveSupercar and is backed by haveSuperCar. The property name
        /// itself is spelled Supercer.
        /// </summary>
        public bool PlayerHaveSupercer
        {
            get { return haveSuperCar; }
            set
            {
                haveSuperCar = value;
                RequiredPlayerHaveSupercar = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Bool target, counted once per assignment like the others.
        /// </summary>
        public bool TeamLostTwice
        {
            get { return lostTwice; }
            set
            {
                lostTwice = value;
                RequiredTeamLostTwice = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// National and club scheduled-match conditions are separate flags, and both may be
        /// required together.
        /// </summary>
        public bool ScheduledNationalTeamMatch
        {
            get { return scheduledNationalTeamMatch; }
            set
            {
                scheduledNationalTeamMatch = value;
                RequiredScheduledNationalTeamMatch = true;
                TotalRequirements++;
            }
        }

        public bool ScheduledClubTeamMatch
        {
            get { return scheduledClubTeamMatch; }
            set
            {
                scheduledClubTeamMatch = value;
                RequiredScheduledClubTeamMatch = true;
                TotalRequirements++;
            }
        }

        public bool ScheduledMatchConvocation
        {
            get { return scheduledMatchConvocation; }
            set
            {
                scheduledMatchConvocation = value;
                RequiredScheduledMatchConvocation = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// Last of the scalar conditions. It follows the same store, flag and count steps.
        /// </summary>
        public bool PlayedFirstMatch
        {
            get { return playedFirstMatch; }
            set
            {
                playedFirstMatch = value;
                RequiredPlayedFirstMatch = true;
                TotalRequirements++;
            }
        }

        /// <summary>
        /// These helpers add fixed timestamp names through CheckValidTimestamp, so any combination
        /// of them adds only one requirement in total.
        /// </summary>
        public void CheckPlayedMatch()
        {
            CheckValidTimestamp("match_timestamp");
        }

        public void CheckPlayedClubMatch()
        {
            CheckValidTimestamp("club_match_timestamp");
        }

        public void CheckPlayedNationalMatch()
        {
            CheckValidTimestamp("national_match_timestamp");
        }

        /// <summary>
        /// Random, pre-match and post-match checks use the same names that LifeEventChoiceInfo's
        /// Disable methods queue for invalidation.
        /// </summary>
        public void CheckRandomEventsAvailables()
        {
            CheckValidTimestamp("random_event_timestamp");
        }

        public void CheckPreMatchEventsAvailables()
        {
            CheckValidTimestamp("prematch_timestamp");
        }

        public void CheckPostMatchEventsAvailables()
        {
            CheckValidTimestamp("postmatch_timestamp");
        }

        /// <summary>
        /// Evaluation is delegated to LifeEventsCheck, which receives this object with the flags
        /// and values set up here.
        /// </summary>
        protected override bool CheckRequirements()
        {
            return LifeEventsCheck.CheckDefaultRequirements(this);
        }

        /// <summary>
        /// Sets every Required flag to false and empties the collections. Scalar targets such as
        /// houseLevel keep their last values, but with their flags false they are no longer marked
        /// as required.
        /// </summary>
        protected override void ResetRequirements()
        {
            RequiredCoachRelation = false;
            RequiredTeamRelation = false;
            RequiredFanRelation = false;
            RequiredEquipTypeAvail = false;
            RequiredEquipTypeNotAvail = false;
            RequiredHouseLevel = false;
            RequiredCarLevel = false;
            RequiredClothLevel = false;
            RequiredPlaneLevel = false;
            RequiredPrestigeLevel = false;
            RequiredLifestyleLevel = false;
            RequiredProfessionalTeam = false;
            RequiredInitialLeagueLevel = false;
            RequiredTeamSameCountry = false;
            RequiredEndOfSeason = false;
            RequiredWonLastMatch = false;
            RequiredLostLastMatch = false;
            RequiredLastMatchPlayedWithClub = false;
            RequiredLastMatchPlayedWithNational = false;
            RequiredWonLastMatchWithInvolvedTeam = false;
            RequiredLostLastMatchWithInvolvedTeam = false;
            RequiredLastMatchPlayedWithInvolvedTeam = false;
            RequiredCaptainStatus = false;
            RequiredChance = false;
            RequiredContentId = false;
            RequiredLocalPrefExists = false;
            RequiredLocalPrefNotExists = false;
            RequiredCacheKeyExists = false;
            RequiredCacheKeyNotExists = false;
            RequiredUpdatedTimestamps = false;
            RequiredFsmStates = false;
            RequiredNewContractsAvailable = false;
            RequiredNewSponsorsAvailable = false;
            RequiredStorylineProgressionAt = false;
            RequiredStorylineProgressionAfter = false;
            RequiredStorylineProgressionBefore = false;
            RequiredPlayerLevel = false;
            RequiredPlayerEnergy = false;
            RequiredTutorialMatchStep = false;
            RequiredTutorialMatchValidOutcome = false;
            RequiredTutorialMatchTag = false;
            RequiredTutorialMatchId = false;
            RequiredConvocationStatus = false;
            RequiredTeamType = false;
            RequiredMatchManStatus = false;
            RequiredPlayerPerformance = false;
            RequiredWind = false;
            RequiredPlayerInjuryStatus = false;
            RequiredPlayerHaveSupercar = false;
            RequiredTeamLostTwice = false;
            RequiredScheduledNationalTeamMatch = false;
            RequiredScheduledClubTeamMatch = false;
            RequiredScheduledMatchConvocation = false;
            RequiredPlayedFirstMatch = false;
            // Clearing these lets the next Check call re-add entries and, for timestamps and
            // storylines, count the kind again.
            fsmStates.Clear();
            updatedTimestamps.Clear();
            storylineProgressionAt.Clear();
            storylineProgressionAfter.Clear();
            storylineProgressionBefore.Clear();
        }

    }
}

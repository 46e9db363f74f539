/*
 * Team data types: TeamSkills ratings with clamped arithmetic, and the TeamData record holding
 * identity, skills and a per-year league history. TeamId compares on the team hash alone, and
 * small holder types cover players in teams and competition participation. Changes made through
 * the two ApplyData overloads set the dirty flag and raise events for listeners.
 * ChangeDataWithoutSaving copies another record's fields and does neither.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    [Serializable]
    public struct TeamSkills
    {
        /// <summary>
        /// The operators below clamp to the literal 20, which equals this constant.
        /// </summary>
        public const float MaxValue = 20;
        public int attack;
        public int midfield;
        public int defense;

        public float Overall
        {
            get
            {
                // Normalised to 0..1. For example, attack 10, midfield 15 and defense 20 give
                // 45/60 = 0.75.
                return (attack + midfield + defense) / (float)(3 * MaxValue);
            }

        }

        public static TeamSkills operator *(TeamSkills ts, float multiplier)
        {
            TeamSkills result = new TeamSkills();
            // Each component is rounded, then clamped to 1..20. For example, 15 × 1.4 = 21 becomes
            // 20, and 1 × 0.2 rounds to 0 and becomes 1.
            result.attack = Mathf.Clamp(Mathf.RoundToInt(ts.attack * multiplier), 1, 20);
            result.midfield = Mathf.Clamp(Mathf.RoundToInt(ts.midfield * multiplier), 1, 20);
            result.defense = Mathf.Clamp(Mathf.RoundToInt(ts.defense * multiplier), 1, 20);
            return result;
        }

        public static TeamSkills operator +(TeamSkills sk1, TeamSkills sk2)
        {
            // sk1 is a by-value copy, so changing it does not touch the caller's value. Sums are
            // clamped, for example 18 + 5 becomes 20.
            sk1.attack = Mathf.Clamp(sk1.attack + sk2.attack, 1, 20);
            sk1.midfield = Mathf.Clamp(sk1.midfield + sk2.midfield, 1, 20);
            sk1.defense = Mathf.Clamp(sk1.defense + sk2.defense, 1, 20);
            return sk1;
        }
    }

    /// <summary>
    /// Plain holder pairing a country id with a money bonus.
    /// </summary>
    public class ForceCountryTeamContractNegotiation
    {
        public int countryId;
        public float moneyBonus;
    }
    
    [Serializable]
    public class TeamData : IItemHash
    {
        [Serializable]
        public struct TeamDataInfo
        {
            public string id; // HashCode generated at init time
            public string name;
            public string shortName;
            public int countryId; // HashCode generated at init time
            public TeamType type;
            public bool schedule;
            public TeamSkills skills;
            public float tormetroWorldRanking;
            public List<int> leagueIds;
            public List<ShirtData> shirts;
            public float wealth;
            public int prestige;
            public int leagueYear0Rank;
            // No refs
        }

        private TeamDataInfo info;
        /// <summary>
        /// Hash of the id string for records loaded from data. It is the raw numeric team id for
        /// placeholders.
        /// </summary>
        int _HashCode;
        private TeamId completeId;
        
        public TeamData(TeamDataInfo init, int teamsAssetId)
        {
            info = init;
            _HashCode = info.id.GetHashCode();
            // The teamsAssetId argument fills the countryId slot of the TeamId.
            completeId = new TeamId(_HashCode, teamsAssetId);
        }

        public TeamData(TeamId id)
        {
            // Placeholder record: a readable id text, a hash taken straight from the numeric id,
            // and empty league and shirt lists so list reads do not hit null. All other fields
            // keep their defaults.
            info.id = "TEMP (" + id.teamId + ")";
            _HashCode = id.teamId;
            info.countryId = id.countryId;
            completeId = id;
            info.leagueIds = new List<int>();
            info.shirts = new List<ShirtData>();
        }

        public override string ID
        {
            get { return info.id; }
            set { info.id = value; }
        }

        public override int HashCode
        {
            get { return _HashCode; }
            set { _HashCode = value; }
        }

        public TeamId CompleteId { get { return completeId; } }

        /// <summary>
        /// Falls back to the full name only when shortName is null. The setter writes shortName.
        /// </summary>
        public string Name { get { return info.shortName ?? info.name; } set { info.shortName = value; } }
        public string FullName { get { return info.name; } set { info.name = value; } }
        public string ShortName { get { return info.shortName; } set { info.shortName = value; } }
        /// <summary>
        /// This setter and the Shirts setter mark the record dirty; the other plain setters do not.
        /// </summary>
        public int CountryId { get { return info.countryId; } set { info.countryId = value; dirty = true; } }
        /// <summary>
        /// Club, FeederClub and Street map to Club. National and NationalUnder map to National.
        /// Tutorial and Training map to themselves, and any other type maps to Online.
        /// </summary>
        public TeamMacroType MacroType { get { switch (info.type) { case TeamType.Club: return TeamMacroType.Club; case TeamType.FeederClub: return TeamMacroType.Club; case TeamType.Street: return TeamMacroType.Club; case TeamType.National: return TeamMacroType.National; case TeamType.NationalUnder: return TeamMacroType.National; case TeamType.Tutorial: return TeamMacroType.Tutorial; case TeamType.Training: return TeamMacroType.Training; default: return TeamMacroType.Online; } } }
        public TeamType Type { get { return info.type; } }
        public bool Schedule { get { return info.schedule; } }
        public TeamSkills Skills { get { return info.skills; } set { info.skills = value; } }
        public float TormetroWorldRanking { get { return info.tormetroWorldRanking; } set { info.tormetroWorldRanking = value; } }
        /// <summary>
        /// Raw sum of the three skills, not normalised like Overall.
        /// </summary>
        public float ConfederationRanking { get { return info.skills.attack + info.skills.midfield + info.skills.defense; } }

        public struct LeagueIdInYear
        {
            public int year;
            public int leagueId;
            /// <summary>
            /// 1-based history entry that actually supplied leagueId.
            /// </summary>
            public int inferedFromYear;
        }

        public LeagueIdInYear GetLeagueIdInYear(int year)
        {
            LeagueIdInYear result = new LeagueIdInYear();
            result.year = year;
            // Year is a 1-based index into the history, and years past its end reuse the last
            // entry. With three entries and year 5, inferedFromYear is 3 and leagueId is
            // leagueIds[2]. An empty history gives leagueId 0.
            result.inferedFromYear = Mathf.Min(info.leagueIds.Count, year);
            if (info.leagueIds.Count > 0)
            {
                result.leagueId = info.leagueIds[result.inferedFromYear - 1];
            }
            else
            {
                result.leagueId = 0;
            }
            return result;
        }

        public int LeagueIdBeforeLastYear
        {
            get
            {
                // Second-to-last history entry, so at least two entries are needed.
                return info.leagueIds[info.leagueIds.Count - 2];
            }
        }

        public int NumLeagueIdsYears { get { return info.leagueIds.Count; } }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored history.
        /// </summary>
        public List<int> GetLeagueIds { get { return new List<int>(info.leagueIds); } }

        /// <summary>
        /// The getter returns the live list, not a copy.
        /// </summary>
        public List<ShirtData> Shirts { get { return info.shirts; } set { info.shirts = value; dirty = true; } }
        public float Wealth { get { return info.wealth; } }

        public int Prestige { get { return info.prestige; } set { info.prestige = value; } }
        public int LeagueYear0Rank { get { return info.leagueYear0Rank; } }
        public bool InLeagueInYear(int year, int leagueId)
        {
            // Short-circuit evaluation makes years past the history return false before the index
            // is read.
            return info.leagueIds.Count >= year && info.leagueIds[year - 1] == leagueId;
        }

        public enum ChangeLeagueType
        {
            Promoted = 1,
            Relegated = 2,
            SameConfirmed = 3
        }
        /// <summary>
        /// Sets the league for a 1-based year. The old league is read from the last entry first, so
        /// the history must not be empty.
        /// </summary>
        public void ApplyData(int year, int leagueId, ChangeLeagueType changeType)
        {
            int oldLeague = info.leagueIds[info.leagueIds.Count - 1];

            if (info.leagueIds.Count >= year)
            {
                // Years already recorded are overwritten in place.
                info.leagueIds[year - 1] = leagueId;
            }
            else
            {
                // Adding extra years sometimes is needed. When years pass, the previous
                // scheduled league has to be added a couple times, then the new league
                int oldLeagueId = info.leagueIds[info.leagueIds.Count - 1];
                // Pads with the last known league up to year − 1, then appends. History [A, B]
                // with year 5 and league C becomes [A, B, B, B, C].
                for (int i = info.leagueIds.Count; i < year - 1; ++i)
                {
                    info.leagueIds.Add(oldLeagueId);
                }
                info.leagueIds.Add(leagueId);
            }
            dirty = true;
            // The comparison is against the last entry as it stood before the change, even when an
            // earlier year was overwritten. dirty is set in every case.
            if (oldLeague != leagueId)
            {
                if (OnChangeLeague != null)
                {
                    OnChangeLeague(changeType, oldLeague, leagueId);
                }
            }
        }

        public event Action<ChangeLeagueType, int/*old leagueId*/, int/*new leagueId*/> OnChangeLeague;
        public event Action<int, int> OnAttackSkillUpdate;
        public event Action<int, int> OnDefenseSkillUpdate;
        public event Action<int, int> OnMidfieldSkillUpdate;

        public enum TeamSkill
        {
            Attack = 1,
            Midfield = 2,
            Defense = 3
        }

        public enum TeamDataChangeType
        {
            Skills = 1
        }

        public event Action<TeamSkill> OnSkillUpdate;
        public event Action<TeamDataChangeType> OnUpdate;

        /// <summary>
        /// Clamps each incoming skill to 1..20 and stores it. For every skill that changed, it
        /// raises that skill's (old, new) event. If anything changed, it marks the record dirty and
        /// raises OnSkillUpdate and OnUpdate.
        /// </summary>
        public void ApplyData(TeamSkills skills)
        {
            TeamSkill skillUpdate = TeamSkill.Attack;
            bool update = false;
            // skills is a by-value copy, so clamping it leaves the caller's value untouched.
            skills.attack = Mathf.Clamp(skills.attack, 1, 20);
            skills.defense = Mathf.Clamp(skills.defense, 1, 20);
            skills.midfield = Mathf.Clamp(skills.midfield, 1, 20);
            TeamSkills prevSkills = info.skills;
            // Stored even when nothing changed. In that case dirty is not set and no event fires.
            info.skills = skills;
            if (prevSkills.attack != skills.attack)
            {
                if (OnAttackSkillUpdate != null)
                {
                    // The per-skill event fires only when its listener exists; update is set for
                    // any changed skill either way.
                    OnAttackSkillUpdate(prevSkills.attack, skills.attack);
                }
                update = true;
                skillUpdate = TeamSkill.Attack;
            }
            if (prevSkills.defense != skills.defense)
            {
                if (OnDefenseSkillUpdate != null)
                {
                    OnDefenseSkillUpdate(prevSkills.defense, skills.defense);
                }
                update = true;
                // Checks run in the order attack, defense, midfield, and each changed skill
                // overwrites skillUpdate. If attack and defense both change, OnSkillUpdate
                // receives Defense.
                skillUpdate = TeamSkill.Defense;
            }
            if (prevSkills.midfield != skills.midfield)
            {
                if (OnMidfieldSkillUpdate != null)
                {
                    OnMidfieldSkillUpdate(prevSkills.midfield, skills.midfield);
                }
                update = true;
                skillUpdate = TeamSkill.Midfield;
            }
            if (update)
            {
                dirty = true;
                if (OnSkillUpdate != null)
                {
                    OnSkillUpdate(skillUpdate);
                }
                if (OnUpdate != null)
                {
                    OnUpdate(TeamDataChangeType.Skills);
                }
            }
        }

        /// <summary>
        /// Copies every field except id and schedule; HashCode and CompleteId stay as they are. It
        /// raises no events and leaves dirty as is.
        /// </summary>
        public void ChangeDataWithoutSaving(TeamData teamData)
        {
            info.name = teamData.FullName;
            info.shortName = teamData.ShortName;
            info.countryId = teamData.CountryId;
            info.type = teamData.Type;
            info.tormetroWorldRanking = teamData.TormetroWorldRanking;
            info.skills = teamData.Skills;
            // Shirts share the other record's list, while league ids go through GetLeagueIds and
            // get a fresh copy.
            info.shirts = teamData.Shirts;
            info.wealth = teamData.Wealth;
            info.prestige = teamData.Prestige;
            info.leagueYear0Rank = teamData.LeagueYear0Rank;
            info.leagueIds = teamData.GetLeagueIds;
        }

    }

    /// <summary>
    /// Equality and hash use teamId only, so two ids with the same teamId but different countryId
    /// compare equal.
    /// </summary>
    [Serializable]
    public struct TeamId
    {
        public int teamId;
        public int countryId;

        public TeamId(int teamId, int countryId)
        {
            this.teamId = teamId;
            this.countryId = countryId;
        }

        public override bool Equals(object obj)
        {
            if (obj is TeamId)
            {
                TeamId id = (TeamId)obj;
                return Equals(id);
            }
            return false;
        }

        public bool Equals(TeamId id)
        {
            return teamId.Equals(id.teamId);
        }

        public override int GetHashCode()
        {
            return teamId;
        }

        public static bool operator == (TeamId id1, TeamId id2)
        {
            return id1.teamId.Equals(id2.teamId);
        }

        public static bool operator != (TeamId id1, TeamId id2)
        {
            return !(id1 == id2);
        }
    }

    [Serializable]
    public class PlayerInTeam
    {
        public Player player;
        public Team team;

        public PlayerInTeam(Player player, Team team)
        {
            this.player = player;
            this.team = team;
        }
    }

    /// <summary>
    /// phases must be non-null before AddPhaseAndGroup is called.
    /// </summary>
    [Serializable]
    public struct TeamCompetitionCap
    {
        public CompetitionInstanceData competitionInstance;
        public List<TeamCompetitionCapPhase> phases;

        public void AddPhaseAndGroup(int phaseNum, int groupNum)
        {
            // Linear search for an existing phase. A new phase with an empty group list is
            // appended when none matches.
            int position = -1;
            for (int i = 0; i < phases.Count; i++)
            {
                if (phases[i].phaseNum == phaseNum)
                {
                    position = i;
                    break;
                }
            }
            if (position == -1)
            {
                TeamCompetitionCapPhase newPhase = new TeamCompetitionCapPhase();
                newPhase.groupsNums = new List<int>();
                newPhase.phaseNum = phaseNum;
                position = phases.Count;
                phases.Add(newPhase);
            }
            // The phase is a struct, so the element is copied out, changed, and written back on
            // the next lines.
            TeamCompetitionCapPhase phase = phases[position];
            phase.groupsNums.AddIfNew<int>(groupNum);
            phases[position] = phase;
        }

        [Serializable]
        public struct TeamCompetitionCapPhase
        {
            public int phaseNum;
            public List<int> groupsNums;
        }
    }
}

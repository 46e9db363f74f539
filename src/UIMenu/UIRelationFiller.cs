/*
 * Builds and refreshes a grid of relation bars for the main player. Inspector RelationElem entries
 * map each relation type to a title and sprite, and AddRelationType creates a grid element from
 * the matching entry. Each bar's value comes from GetRelationValueByType: sponsor and girlfriend
 * relations come from the player's stats, and coach, team and fans come from the club or national
 * contract. SwitchToType shows only one team type's elements, and SetRelationValueByType adds a
 * change to the matching stored relation.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace UIMenu
{
    [System.Serializable]
    public class RelationElem
    {
        public TeamRelationType type;
        public string title;
        public string spriteName;
    }

    public class UIRelationFiller : UIGridFiller
    {
        [SerializeField]
        private RelationElem[] relationMatch = null;

        private List<UIRelationElem> elemsRel = new List<UIRelationElem>();

        private void Awake()
        {
            this.enabled = false;
        }

        /// <summary>
        /// Returns the last entry whose type matches, or null when none does. AddRelationType reads
        /// this entry's fields, so every type it adds needs an entry.
        /// </summary>
        private RelationElem GetElemByType(TeamRelationType iType)
        {
            RelationElem re = null;
            for (int i = 0; i < relationMatch.Length; i++)
            {
                if (relationMatch[i].type == iType)
                    re = relationMatch[i];
            }
            return re;
        }

        public void SwitchToType(TeamType iTeamType)
        {
            for (int i = 0; i < elemsRel.Count; i++)
            {
                // The GameObject and the component are both switched; Reposition then lays the
                // grid out for the new set of active elements.
                elemsRel[i].gameObject.SetActive(elemsRel[i].uiTeamType == iTeamType);
                elemsRel[i].enabled = elemsRel[i].uiTeamType == iTeamType;
            }
            Reposition();
        }

        /// <summary>
        /// Returns the first element that matches both the relation type and the team type, or
        /// null. The team type defaults to Club.
        /// </summary>
        public UIRelationElem GetElementByType(TeamRelationType iType, TeamType iTeamType = TeamType.Club)
        {
            UIRelationElem re = null;
            for (int i = 0; i < elemsRel.Count; i++)
            {
                if (elemsRel[i].uiTeamRelationType == iType && elemsRel[i].uiTeamType == iTeamType)
                {
                    re = elemsRel[i];
                    break;
                }
            }
            return re;
        }
        
        public void AddRelationType(TeamType iTeamType, TeamRelationType iType, Action<TeamType, TeamRelationType> iOnButtonUpPressed, bool showButton)
        {
            UIRelationElem relationElem = this.AddElem().gameObject.GetComponent<UIRelationElem>();
            RelationElem re = GetElemByType(iType);
            relationElem.SetInfo(re.title, re.spriteName, GetRelationValueByType(iTeamType, re.type), iOnButtonUpPressed, true, false, showButton);
            // These fields are read later by SwitchToType, GetElementByType and UpdateValue.
            relationElem.uiTeamType = iTeamType;
            relationElem.uiTeamRelationType = iType;

            elemsRel.Add(relationElem);
        }

        public void UpdateValue()
        {
            for (int i = 0; i < elemsRel.Count; i++)
            {
                // Recomputes each bar from the current data, so changes made through
                // SetRelationValueByType appear here.
                elemsRel[i].UpdateValue(GetRelationValueByType(elemsRel[i].uiTeamType, elemsRel[i].uiTeamRelationType));
            }
        }

        /// <summary>
        /// Stored relations are divided by 100 and clamped to 0–1. A stored 75 gives 0.75, and a
        /// stored 130 gives 1. Any case that matches no branch gives 0.
        /// </summary>
        public static float GetRelationValueByType(TeamType iTeamType, TeamRelationType iType)
        {
            FootballManagement.ManagementDataManager managementDataMgr = FootballManagement.ManagementDataManager.GetInstance();
            float value = 0;

            // For sponsor and girlfriend, iType is not consulted.
            if (iTeamType == TeamType.Sponsor)
            {
                value = managementDataMgr.MainPlayer.Data.Stats.sponsorsRelation;
                value /= 100f;
            }
            else if (iTeamType == TeamType.Girlfriend)
            {
                value = managementDataMgr.MainPlayer.Data.Stats.girlfriendRelation;
                value /= 100f;
            }
            else if ( (managementDataMgr.MainPlayer.SignedClubContract != null && iTeamType == TeamType.Club)
                    || (iTeamType == TeamType.National && managementDataMgr.MainPlayer.NationalContract != null))
            {
                switch (iType)
                {
                    case TeamRelationType.Coach:
                        // Inside this branch, a team type other than Club can only be National.
                        value = (iTeamType == TeamType.Club) ? managementDataMgr.MainPlayer.SignedClubContract.Data.relation : managementDataMgr.MainPlayer.NationalContract.Data.relation;
                        value /= 100f;
                        break;
                    case TeamRelationType.Team:
                        value = (iTeamType == TeamType.Club) ? managementDataMgr.MainPlayer.SignedClubContract.Data.auxiliaryRelation : managementDataMgr.MainPlayer.NationalContract.Data.auxiliaryRelation;
                        value /= 100f;
                        break;
                    case TeamRelationType.Fans:
                        value = (iTeamType == TeamType.Club) ? managementDataMgr.MainPlayer.SignedClubContract.Data.auxiliaryRelation2 : managementDataMgr.MainPlayer.NationalContract.Data.auxiliaryRelation2;
                        value /= 100f;
                        break;
                }
            }

            return Mathf.Clamp01(value);
        }
        
        /// <summary>
        /// Adds iValue to the stored relation rather than replacing it, in the same units the
        /// getter later divides by 100.
        /// </summary>
        public static void SetRelationValueByType(TeamType iTeamType, TeamRelationType iType, float iValue)
        {
            FootballManagement.ManagementDataManager managementDataMgr = FootballManagement.ManagementDataManager.GetInstance();
            if (iTeamType == TeamType.Sponsor)
            {
                // Reads the stats, adds to one field and passes the stats back through ApplyData
                // so the change is stored.
                FootballManagement.PlayerStats stat = managementDataMgr.MainPlayer.Data.Stats;
                stat.sponsorsRelation += iValue;
                managementDataMgr.MainPlayer.Data.ApplyData(stat);
            }
            else if (iTeamType == TeamType.Girlfriend)
            {
                FootballManagement.PlayerStats stat = managementDataMgr.MainPlayer.Data.Stats;
                stat.girlfriendRelation += iValue;
                managementDataMgr.MainPlayer.Data.ApplyData(stat);
            }
            else
            {
                // In this branch, Club goes to SignedClubContract and every other team type goes
                // to NationalContract.
                switch (iType)
                {
                    case TeamRelationType.Coach:
                        if (iTeamType == TeamType.Club)
                            managementDataMgr.MainPlayer.SignedClubContract.ModifyCoachRelation(iValue);
                        else
                            managementDataMgr.MainPlayer.NationalContract.ModifyCoachRelation(iValue);
                        break;
                    case TeamRelationType.Team:
                        if (iTeamType == TeamType.Club)
                            managementDataMgr.MainPlayer.SignedClubContract.ModifyTeamRelation(iValue);
                        else
                            managementDataMgr.MainPlayer.NationalContract.ModifyTeamRelation(iValue);
                        break;
                    case TeamRelationType.Fans:
                        if (iTeamType == TeamType.Club)
                            managementDataMgr.MainPlayer.SignedClubContract.ModifyFansRelation(iValue);
                        else
                            managementDataMgr.MainPlayer.NationalContract.ModifyFansRelation(iValue);
                        break;
                }
            }
        }
    }
}

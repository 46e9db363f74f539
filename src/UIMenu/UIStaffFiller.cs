/*
 * Fills the staff upgrade grid and its detail labels. Inspector StaffElem entries give each staff
 * type a title, bonus description, sprite and atlas. AddStaffElem creates a UIStaffElem for a
 * type, and IncreaseLevel raises that type's level in the main player's staff data. UpdateAllElem
 * writes the title, bonus text and level or unlock label for every element into one shared set of
 * labels, so the last element processed determines what they show. Levels are capped at 41 for the
 * personal coach and trainer and at 6 for the other three types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace UIMenu
{
    [Serializable]
    public class StaffElem
    {
        public Staff.StaffType type;
        public string title;
        public string bonusDesc;
        public string spriteName;
        public string atlasName;
    }

    public class UIStaffFiller : UIGridFiller
    {
        [SerializeField]
        private StaffElem[] staffMatch = null;

        private List<UIStaffElem> uiStaffElem = new List<UIStaffElem>();

        public void Init()
        {
        }

        /// <summary>
        /// Returns the last entry with the type, or null when none matches. UpdateElem and
        /// AddStaffElem read its fields.
        /// </summary>
        public StaffElem GetElem(Staff.StaffType iType)
        {
            StaffElem elem = null;
            for (int i = 0; i < staffMatch.Length; i++)
            {
                if (staffMatch[i].type == iType)
                    elem = staffMatch[i];
            }
            return elem;
        }

        public void IncreaseLevel(Staff.StaffType iType)
        {
            FootballManagement.Player player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
            // Reads the staff data, raises one level and hands it back through ApplyData. A type
            // outside the five cases is applied unchanged.
            PlayerStaffData data = player.Data.Staff;

            switch (iType)
            {
                case Staff.StaffType.PersonalCoach:
                    // Example: a coach at 41 gives Clamp(42, 0, 41), so the level stays 41; a
                    // coach at 5 becomes 6.
                    data.personalCoachLevel = Mathf.Clamp(data.personalCoachLevel + 1, 0, 41);
                    break;
                case Staff.StaffType.Physiotherapist:
                    // Physiotherapist, agent and mentor share the cap of 6.
                    data.physiotherapistLevel = Mathf.Clamp(data.physiotherapistLevel + 1, 0, 6);
                    break;
        
                case Staff.StaffType.PersonalTrainer:
                    data.personalTrainerLevel = Mathf.Clamp(data.personalTrainerLevel + 1, 0, 41);
                    break;
                case Staff.StaffType.Agent:
                    data.pressAgentLevel = Mathf.Clamp(data.pressAgentLevel + 1, 0, 6);
                    break;
                case Staff.StaffType.Mentor:
                    data.mentorLevel = Mathf.Clamp(data.mentorLevel + 1, 0, 6);
                    break;
            }
            player.Data.ApplyData(data);
        }

        /// <summary>
        /// Returns the stored level for the type, or 0 for any other type.
        /// </summary>
        public int GetLevelIntStaffType(Staff.StaffType iType)
        {
            FootballManagement.Player player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
            PlayerStaffData data = player.Data.Staff;
            int level = 0;

            switch (iType)
            {
                case Staff.StaffType.PersonalCoach:
                    level = data.personalCoachLevel;
                    break;
                case Staff.StaffType.Physiotherapist:
                    level = data.physiotherapistLevel;
                    break;

                case Staff.StaffType.PersonalTrainer:
                    level = data.personalTrainerLevel;
                    break;
                case Staff.StaffType.Agent:
                    level = data.pressAgentLevel;
                    break;
                case Staff.StaffType.Mentor:
                    level = data.mentorLevel;
                    break;
            }

            return level;
        }

        public string GetLevelStaffType(Staff.StaffType iType)
        {
            return GetLevelIntStaffType(iType).ToString();
        }

        /// <summary>
        /// Coach, trainer and mentor bonuses are computed for the given level, which UpdateElem
        /// passes as curlevel + 1. The physiotherapist bonus is the player's current
        /// InjuryRecoverTimeModifier, and the agent bonus is the stored agent level, so neither
        /// depends on level.
        /// </summary>
        public string GetBonusStaffType(Staff.StaffType iType, int level)
        {
            FootballManagement.Player player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
            PlayerStaffData data = player.Data.Staff;
            
            string bonus = null;

            switch (iType)
            {
                case Staff.StaffType.PersonalCoach:
                    bonus = player.GetPersonalCoachMaxGainableLevels(level).ToString();
                    break;
                case Staff.StaffType.Physiotherapist:
                    bonus = player.InjuryRecoverTimeModifier.ToString();
                    break;

                case Staff.StaffType.PersonalTrainer:
                    bonus = player.GetPersonalTrainerMaxGainableLevels(level).ToString();
                    break;
                case Staff.StaffType.Agent:
                    bonus = data.pressAgentLevel.ToString();
                    break;
                case Staff.StaffType.Mentor:
                    bonus = player.GetMentorMaxGainableLevels(level).ToString();
                    break;
            }

            return bonus;
        }

        /// <summary>
        /// Only the personal coach and the physiotherapist have a second bonus; every other type
        /// returns null.
        /// </summary>
        public string Get2ndBonusStaffType(Staff.StaffType iType)
        {
            FootballManagement.Player player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
            string bonus = null;

            switch (iType)
            {
                case Staff.StaffType.PersonalCoach:
                    bonus = player.EnergyRestorePostMatchBonus.ToString();
                    break;
                case Staff.StaffType.Physiotherapist:
                    bonus = player.InjuryChangeModifier.ToString();
                    break;
            }

            return bonus;
        }
        
        public void UpdateAllElem(UILabelLocalized labelValue, UILabelLocalized labelLevelItem, StaffPrice price, UILabelLocalized labelTitle, int curlevel, int maxLevel)
        {
            for (int i = 0; i < uiStaffElem.Count; i++)
                UpdateElem(uiStaffElem[i], labelValue, labelLevelItem, price, labelTitle, curlevel, maxLevel);
        }

        private void UpdateElem(UIStaffElem elem, UILabelLocalized labelValue, UILabelLocalized labelLevelItem, StaffPrice price, UILabelLocalized labelTitle, int curlevel, int maxLevel)
        {
            Staff.StaffType type = elem.ElemType;
            StaffElem staffElem = GetElem(type);
            labelTitle.text = LanguageLabelManager.Instance().GetText(staffElem.title).ToUpper();

            // Fills the localized description's <value> and <value2> tokens. A null second bonus
            // removes <value2>, because String.Replace deletes the token when the new value is
            // null.
            string bonus = LanguageLabelManager.Instance().GetText(staffElem.bonusDesc)
                                .Replace("<value>", GetBonusStaffType(type, curlevel + 1))
                                .Replace("<value2>", Get2ndBonusStaffType(type));

            labelValue.text = bonus;

            // The level label is rewritten only when curlevel equals the type's stored level, that
            // is, when the shown level is the current one.
            if (curlevel == GetLevelIntStaffType(type))
                UpdateUnlockLevelLabel(labelLevelItem, price, GetLevelIntStaffType(type), maxLevel);

            // Example with maxLevel 6: curlevel 0–4 passes the stored level to the element, which
            // turns off its button at "5" unless it is coach or trainer. curlevel 5 writes MAX
            // into both labels.
            if (curlevel < maxLevel - 1)
            {
                elem.UpdateElem(GetLevelStaffType(type));
            }
            else
                labelValue.text = labelLevelItem.text = "MAX";
        }

        public void AddStaffElem(Staff.StaffType iType, Action<Staff.StaffType> onStaffLevelUp, UILabelLocalized labelTitle, UILabelLocalized labelDescription, UILabelLocalized labelLevel)
        {
            UIStaffElem element = this.AddElem().gameObject.GetComponent<UIStaffElem>();
            StaffElem staffElem = GetElem(iType);
            // Writes the shared title label with the upper-cased localized title of the type just
            // added.
            labelTitle.text = LanguageLabelManager.Instance().GetText(staffElem.title).ToUpper();
            element.SetInfo(iType, staffElem.atlasName, staffElem.spriteName, onStaffLevelUp);
            uiStaffElem.Add(element);
        }

        private void UpdateUnlockLevelLabel(UILabelLocalized levelLabel, StaffPrice price, int currentLevelItem, int maxLevel)
        {
            // Chooses the text by lock state. An unlockable item shows the next level; otherwise
            // the text names the unlock level, the unlock ranking, or both for any other lock
            // type.
            if (price.CanUnlock())
            {
                levelLabel.text = GetUnlockedLabel(currentLevelItem, maxLevel);
            }
            else
            {
                if (price.lockType == StaffPrice.StaffPriceLockType.Level)
                {
                    levelLabel.text = GetLockedByLevelLabel(price.unlockLevel);
                }
                else if (price.lockType == StaffPrice.StaffPriceLockType.Ranking)
                {
                    levelLabel.text = GetLockedByRankingLabel(price.unlockRanking);
                }
                else
                {
                    levelLabel.text = GetLockedByRankingAndLevelLabel(price.unlockRanking, price.unlockLevel);
                }
            }
        }

        /// <summary>
        /// The label shows the next level number, so level 2 shows "Level 3".
        /// </summary>
        private string GetUnlockedLabel(int currentLevelItem, int maxLevel)
        {
            // With maxLevel 6, level 4 shows "Level 5" and level 5 shows "MAX". This is the same
            // cut UpdateElem uses.
            return (currentLevelItem < maxLevel - 1) ? LanguageLabelManager.Instance().GetText("Level") + " " + (currentLevelItem + 1) : "MAX";
        }

        private string GetLockedByLevelLabel(int unlockLevel)
        {
            // The unlock level number follows the localized UnlockLevel text directly, with no
            // space between them.
            return LanguageLabelManager.Instance().GetText("UnlockLevel") + unlockLevel + " "
                   + LanguageLabelManager.Instance().GetText("Level");
        }

        private string GetLockedByRankingLabel(StaffPrice.StaffPriceRankingLevels rank)
        {
            // The ranking enum's name is itself used as a localization key.
            return LanguageLabelManager.Instance().GetText("UnlockRanking") + LanguageLabelManager.Instance().GetText(rank.ToString()) + " " + LanguageLabelManager.Instance().GetText("Ranking");
        }

        private string GetLockedByRankingAndLevelLabel(StaffPrice.StaffPriceRankingLevels rank, int unlockLevel)
        {
            return LanguageLabelManager.Instance().GetText("UnlockRanking") + LanguageLabelManager.Instance().GetText(rank.ToString())
                + " " + LanguageLabelManager.Instance().GetText("Level") + " " + unlockLevel;
        }
    }
}

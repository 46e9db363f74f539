/*
 * Static helpers for skill training on the main player. They load per-skill level schemas from
 * Resources with a fallback to level 0, and gate and schedule new, bonus and relation trainings
 * against level caps, staff rank and the single-player play check, opening the shop or a staff
 * popup when a check fails. After a successful training they apply the rounded gain and save. They
 * also fetch and consume prizes from the TrainingPrizesManager resource and pair tagged scene
 * objects or points into PairOfTarget lists. A one-time upgrade keyed on a PlayerPrefs entry adds
 * fixed skill points for each earned level.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using Utils;
using System;
using FootballManagement;
using RL;
using StaticConf;
using System.IO;

namespace Utils
{
    public static class Training
    {
        /// <summary>
        /// This is the number of SkillType values, counted from 0, that
        /// PerformTrainingVersionUpdate maps onto its five-entry skills list.
        /// </summary>
        private const int skillsToUpdate = 5;
        public static int coachIncrease = 20;

        /// <summary>
        /// Example: tag "Shoot" at level 3 loads "Training/ScriptableObjects/Shoot_3". If that
        /// asset is missing, it loads "Shoot_0" instead.
        /// </summary>
        public static ScriptableObject LoadInfo (string schemaTag, int schemaLevel)
        {
            string key = schemaTag + "_" + schemaLevel;
            
            string dbKey = "Training"
                                      + Path.AltDirectorySeparatorChar
                                      + "ScriptableObjects"
                                      + Path.AltDirectorySeparatorChar 
                                      + key;
            
            ScriptableObject result = Resources.Load<ScriptableObject> (dbKey);
            
            // The fallback calls itself with level 0, which fails this test, so the recursion
            // stops after one step and may still return null.
            if (schemaLevel > 0 && result == null) {
                result = LoadInfo(schemaTag, 0);
            }

            return result;           
        }		
        
        public static ScriptableObject LoadInfo(SkillType type)
        {
            // The index is the number of levels already earned, which is the schema for the level
            // not yet trained. GetEarnedPoints sums indexes 0 to level minus 1.
            string file = Skill.GetName(type) + Management.Training.TrainingSchemaExtension;
            int level = ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel[(int)type];

            return LoadInfo(file, level);
        }


        public static ChallengePrize GetPrize()
        {
         
            // The as-cast gives null if the resource is not a TrainingPrizesManager. The manager
            // must already be initialized so that its available list exists.
            TrainingPrizesManager manager = ResourceLoader.Instance.GetResourceByUid(ResourceLoaderUtils.GetResourceUid("TrainingPrizes/TrainingPrizesManager")) as TrainingPrizesManager;
            return manager.GetPrize();
        }

        public static void GivePrize()
        {
            // At least one prize must be available, because the result is executed without a null
            // check.
            ChallengePrize prize = GetPrize();
            prize.Execute();
            TrainingPrizesManager manager = ResourceLoader.Instance.GetResourceByUid(ResourceLoaderUtils.GetResourceUid("TrainingPrizes/TrainingPrizesManager")) as TrainingPrizesManager;
            // Consuming after executing removes the prize from the list unless it is Repeatable.
            manager.ConsumePrize(prize);            
        }

        // If it is a feat max level == 5, otherwise 40
        public static int GetMaxLevelForSkill(SkillType skillType)
        {
            // Only the power, control and technique feats return 5. VISION_FEAT, ENDURANCE_FEAT
            // and every other type return 40.
            return (skillType == SkillType.POWER_FEAT ||
                skillType == SkillType.CONTROL_FEAT ||
                skillType == SkillType.TECHNIQUE_FEAT) ? 5 : 40;
        }

        /// <summary>
        /// The checks run in order: the hard cap returns silently, the staff-rank level check shows
        /// a popup, and the play check opens the shop. The callback runs last, after the training
        /// is scheduled and the UI colliders are disabled.
        /// </summary>
        public static void StartNewTraining(SkillType type, Action playCallBack)
        {
            int currentLevel = ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel[(int)type];
            // Example: a power feat already at level 5 returns here without showing any UI.
            if (currentLevel >= GetMaxLevelForSkill(type))
            {
                return;
            }
            
            if (LevelsAvailable(type))
            {
                if (GameInfo.CanPlaySinglePlayer())
                {
                    MetricsEvents.PostPlayTraining(type);
                    GameInfo.RemoveStatOnPlaySinglePlayer();
                    DataScopeTracker.Instance.LoadTrainingTeams();
                    ScheduledEnhancedTraining.Instance.Schedule(type, ScheduledTraining.RewardType.Skill);
                    UIController.Menu.DisableUIColliders();
                    playCallBack();
                }
                else
                {
                    UI.OnShopRequest();
                }
            }
            else
            {
                ShowTrainerPopUp(type);
            }
        }

        /// <summary>
        /// The bonus stage level is the trainer rank plus the coach rank. For example, ranks 2 and
        /// 3 schedule level 5. No level cap is checked here.
        /// </summary>
        public static void StartBonusTraining(Staff.StaffType type, Action playCallBack)
        {
            if (GameInfo.CanPlaySinglePlayer())
            {
                GameInfo.RemoveStatOnPlaySinglePlayer();
                DataScopeTracker.Instance.LoadTrainingTeams();
                int level = ManagementDataManager.GetInstance().MainPlayer.Data.Staff.personalTrainerRank +
                            ManagementDataManager.GetInstance().MainPlayer.Data.Staff.personalCoachRank;
                ScheduledTraining.RewardType rewardType = ScheduledTraining.RewardType.BonusCoach;
                // Staff types other than the coach and trainer keep the BonusCoach default.
                switch(type)
                {
                    case Staff.StaffType.PersonalCoach:
                        rewardType = ScheduledTraining.RewardType.BonusCoach;
                        break;
                    case Staff.StaffType.PersonalTrainer:
                        rewardType = ScheduledTraining.RewardType.BonusTrainer;
                        break;
                }
                ScheduledEnhancedTraining.Instance.ScheduleBonusStage(level, rewardType);
                UIController.Menu.DisableUIColliders();
                playCallBack();
            }
            else
            {
                UI.OnShopRequest();
            }
        }

        /// <summary>
        /// Replays a random skill at a level the player has already passed, rewarded as Relation.
        /// The team type is stored after Schedule.
        /// </summary>
        public static void StartNewRandomRelationTraining(UIMenu.TeamType iTeamType, Action playCallBack)
        {
            if (GameInfo.CanPlaySinglePlayer())
            {
                MetricsEvents.PostPlayCoachRelationTraining();
                GameInfo.RemoveStatOnPlaySinglePlayer();
                DataScopeTracker.Instance.LoadTrainingTeams();

                SkillType skillTypeToFast;
                int skillLevel;
                GetRandomCompletedTraining(out skillTypeToFast, out skillLevel);
                ScheduledEnhancedTraining.Instance.Schedule(skillTypeToFast, skillLevel, ScheduledTraining.RewardType.Relation);
                ScheduledEnhancedTraining.Instance.RelationTeamType = iTeamType;
                UIController.Menu.DisableUIColliders();
                playCallBack();
            }
            else
            {
                UI.OnShopRequest();
            }
        }

        /// <summary>
        /// Only a Successfull status adds the gain, and the status is set to Completed in every
        /// case.
        /// </summary>
        public static void UpdateMainPlayerData()
        {
            ScheduledTraining.ScheduledTrainingData currentData = ScheduledEnhancedTraining.Instance.CurrentData;
            ScheduledTraining.Status status = currentData.status;
            ScheduledEnhancedTraining.ScheduledEnhancedTrainingData enhancedTrainingData = ScheduledEnhancedTraining.Instance.CurrentEnhancedData;

            if(status == ScheduledTraining.Status.Successfull )
            {
                // Mathf.RoundToInt rounds halves to even, so a gain of 2.5 adds 2 and 3.5 adds 4.
                int gain = Mathf.RoundToInt(enhancedTrainingData.gainAmount);
                IncreaseSkill((int)currentData.type, gain);
            }

            ScheduledEnhancedTraining.Instance.CurrentStatus = ScheduledTraining.Status.Completed;
        }

        static void IncreaseSkill(int type, int increaseValue)
        {
            ScheduledTraining.ScheduledTrainingData currentData = ScheduledEnhancedTraining.Instance.CurrentData;
            // The training's uniqueID goes with the gain, and all data is saved straight away.
            ManagementDataManager.GetInstance().MainPlayer.Data.TrainSkills(currentData.uniqueID, type, increaseValue);
            SaveManager.SaveAll();
        }

        static void GetRandomCompletedTraining(out SkillType skillType, out int skillLevel)
        {
            // Random.Range with ints excludes its upper bound, so the picked type runs from 0
            // through VISION inclusive.
            int numSkillsTypes = (int)SkillType.VISION + 1;

            skillType = (SkillType)UnityEngine.Random.Range(0, numSkillsTypes);

            int levelMax = ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel[(int)skillType];
            if(levelMax > 0) //level must be bigger than 0
            {
                // This picks 0 to levelMax minus 1, a level already completed. For example,
                // levelMax 3 gives 0, 1 or 2.
                skillLevel = UnityEngine.Random.Range(0, levelMax);
            }
            else
            {
                skillLevel = 0;
            }
        }

        static int GetFutureEarnedPoints(SkillType type)
        {
            // This is the points after the next training: what has been earned so far plus the
            // gain in the next level's schema.
            return GetEarnedPoints(type) + ((EnhancedTrainingInfo)LoadInfo(type)).GainAmount;
        }

        public static int GetEarnedPoints(SkillType type)
        {
			int result = 0;

			int level = ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel[(int)type];
			string file = Skill.GetName(type) + Management.Training.TrainingSchemaExtension;

            EnhancedTrainingInfo info = null;

            // One schema is loaded per earned level. Because of the LoadInfo fallback, a missing
            // level adds the gain of level 0.
            for (int i = 0; i < level; i++)
			{
				info = (EnhancedTrainingInfo)LoadInfo(file, i);
				result += info.GainAmount;
			}

			return result;
        }

		public static int GetEarnedLevels(SkillType type)
		{
			return ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel[(int)type];
        }

        static int GetFutureEarnedLevels(SkillType type)
        {
            // This is the level count the next training would reach, compared against the cap in
            // LevelsAvailable.
            return GetEarnedLevels(type) + 1;
        }

        static bool PointsAvaible(SkillType type)
        {
            // This logs a warning on every call.
            Debug.LogWarning("Deprecated PointsAvaible");
            int maxPoints = ManagementDataManager.GetInstance().MainPlayer.TrainingMaxGainablePoints;
            return GetFutureEarnedPoints(type) <= maxPoints;
        }

        static bool LevelsAvailable(SkillType type)
        {
            Staff.StaffType staffType = GetStaffTypeFromSkill(type);
            int rank = Staff.GetRank(staffType);

            // Each rank grants 10 levels.
            return GetFutureEarnedLevels(type) <= Mathf.Min((rank + 1) * 10, MaxGainableLevel(type));
        }

        private static Staff.StaffType GetStaffTypeFromSkill(SkillType type)
        {
            Staff.StaffType result = Staff.StaffType.PersonalCoach;
            // VISION_FEAT and ENDURANCE_FEAT are not listed, so they fall back to PersonalCoach
            // here, although the popup and MaxGainableLevel treat them as mentor skills.
            switch(type)
            {
                case SkillType.POWER:
                case SkillType.ENDURANCE:
                    result = Staff.StaffType.PersonalTrainer;
                    break;
                case SkillType.CONTROL:
                case SkillType.TECHNIQUE:
                case SkillType.VISION:
                    result = Staff.StaffType.PersonalCoach;
                    break;
                case SkillType.POWER_FEAT:
                case SkillType.CONTROL_FEAT:
                case SkillType.TECHNIQUE_FEAT:
                    result = Staff.StaffType.Mentor;
                    break;
            }
            return result;
        }

        public static int MaxGainableLevel(SkillType type)
        {
            int level = 0;

            // The cap comes from the staff member tied to the skill: trainer, coach or mentor.
            // Unlisted types use the trainer's cap.
            switch (type)
            {
                case SkillType.POWER:
                    level = ManagementDataManager.GetInstance().MainPlayer.PersonalTrainerMaxGainableLevels;
                    break;
                case SkillType.CONTROL:
                    level = ManagementDataManager.GetInstance().MainPlayer.PersonalCoachMaxGainableLevels;
                    break;
                case SkillType.TECHNIQUE:
                    level = ManagementDataManager.GetInstance().MainPlayer.PersonalCoachMaxGainableLevels;
                    break;
                case SkillType.VISION:
                    level = ManagementDataManager.GetInstance().MainPlayer.PersonalCoachMaxGainableLevels;
                    break;
                case SkillType.ENDURANCE:
                    level = ManagementDataManager.GetInstance().MainPlayer.PersonalTrainerMaxGainableLevels;
                    break;
                case SkillType.POWER_FEAT:
                    level = ManagementDataManager.GetInstance().MainPlayer.MentorMaxGainableLevels;
                    break;
                case SkillType.CONTROL_FEAT:
                    level = ManagementDataManager.GetInstance().MainPlayer.MentorMaxGainableLevels;
                    break;
                case SkillType.TECHNIQUE_FEAT:
                    level = ManagementDataManager.GetInstance().MainPlayer.MentorMaxGainableLevels;
                    break;
                case SkillType.VISION_FEAT:
                    level = ManagementDataManager.GetInstance().MainPlayer.MentorMaxGainableLevels;
                    break;
                case SkillType.ENDURANCE_FEAT:
                    level = ManagementDataManager.GetInstance().MainPlayer.MentorMaxGainableLevels;
                    break;
                default:
                    level = ManagementDataManager.GetInstance().MainPlayer.PersonalTrainerMaxGainableLevels;
                    break;
            }
            
            return level;
        }
     

        public static int MaxLevelEachPage(SkillType type)
        {
            int maxNumberLevels = 0;
            // Base skills and unlisted types give 10 levels per page, and feats give 5.
            switch(type)
            {
                case SkillType.POWER:
                    maxNumberLevels = 10;
                    break;
                case SkillType.CONTROL:
                    maxNumberLevels = 10;
                    break;
                case SkillType.TECHNIQUE:
                    maxNumberLevels = 10;
                    break;
                case SkillType.VISION:
                    maxNumberLevels = 10;
                    break;
                case SkillType.ENDURANCE:
                    maxNumberLevels = 10;
                    break;
                case SkillType.POWER_FEAT:
                    maxNumberLevels = 5;
                    break;
                case SkillType.CONTROL_FEAT:
                    maxNumberLevels = 5;
                    break;
                case SkillType.TECHNIQUE_FEAT:
                    maxNumberLevels = 5;
                    break;
                case SkillType.VISION_FEAT:
                    maxNumberLevels = 5;
                    break;
                case SkillType.ENDURANCE_FEAT:
                    maxNumberLevels = 5;
                    break;
                default:
                    maxNumberLevels = 10;
                    break;
            }

            return maxNumberLevels;
        }
       
        static void ShowTrainerPopUp (SkillType skillType)
        {
            // This map is rebuilt on every call. Its tag picks the icon, the label text and the
            // "needIncrease_" message key.
            Dictionary<int, string> dictIconTag = new Dictionary<int, string>() {
                {(int)SkillType.POWER, "character_personaltrainer"},
                {(int)SkillType.CONTROL, "character_personalcoach"},
                {(int)SkillType.TECHNIQUE, "character_personalcoach"},
                {(int)SkillType.VISION, "character_personalcoach"},
                {(int)SkillType.ENDURANCE, "character_personaltrainer"},
                {(int)SkillType.POWER_FEAT, "character_mentor"},
                {(int)SkillType.CONTROL_FEAT, "character_mentor"},
                {(int)SkillType.TECHNIQUE_FEAT, "character_mentor"},
                {(int)SkillType.VISION_FEAT, "character_mentor"},
                {(int)SkillType.ENDURANCE_FEAT, "character_mentor"}
            };

            // Example: POWER gives "character_personaltrainer", so the message key is
            // "needIncrease_character_personaltrainer". Unmapped types use the coach tag.
            string iconTag = (dictIconTag.ContainsKey((int)skillType)) ? dictIconTag[(int)skillType] : "character_personalcoach";
                                           
            // The popup has a single enabled button, and its callback only plays the click sound.
            UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(),
                                        new UIMenu.PopupMessageChooseParam() {
                                            message = LanguageLabelManager.Instance().GetText("needIncrease_" + iconTag),
                                            iconName = iconTag,
                                            labelName = LanguageLabelManager.Instance().GetText(iconTag),
                                            atlasName = "StaffContentAtlas_850",
                                            labelPriceName = string.Empty,
                                            iconPriceName = string.Empty,
                                            atlasIconPriceName = string.Empty,
                                            callBackYes = OnCancelPressed,
                                            yesEnabled = true,
                                            yesLabel = LanguageLabelManager.Instance().GetText("OkMessage")
                                        });
        }

        private static void OnCancelPressed()
        {
            GameFXManager.Instance.PlayButtonClick();
        }
        
        public static void FillPairOfTrainItems(string itemTag, ref List<PairOfTarget<Transform>> pairOfItems)
        {
            // The list is cleared before pairing, and the objects are released after pairing. The
            // pairs keep the Transform references.
            List<GameObject> targetList = MatchResourcesManager.Instance.GetActiveObjectsByTag(itemTag);
            pairOfItems.Clear();
            FillPairOfTarget(targetList, pairOfItems);            
            MatchResourcesManager.Instance.ReleaseObject(targetList.ToArray());
        }

        public static void FillPairOfTarget(List<GameObject> targetList, List<PairOfTarget<Transform>> pairOfTargets)
        {
            // Consecutive items are paired, and an open pair is detected by a null second. For
            // example, five objects give (0,1), (2,3) and (4, null). If the list already ends with
            // an open pair, the first object fills it.
            for (int i = 0; i < targetList.Count; i++)
            {
                if (pairOfTargets.Count == 0)
                {
                    AddFirstTarget(targetList[i].transform, pairOfTargets);
                }
                else
                {
                    PairOfTarget<Transform> pairOfTarget = pairOfTargets[pairOfTargets.Count - 1];
                    if (pairOfTarget.second == null)
                    {
                        pairOfTarget.second = targetList[i].transform;
                    }
                    else
                    {
                        AddFirstTarget(targetList[i].transform, pairOfTargets);
                    }
                }
            }
        }

        public static void FillPairOfPoints(List<Vector3> targetList, List<PairOfTarget<Vector3>> pairOfPoints)
        {                    
            // A Vector3 cannot be null, so a flag tracks whether the last pair is full. It starts
            // false, so on a non-empty list the first point overwrites the second of the last
            // pair.
            bool isSecondPointAdded = false;

            for (int i = 0; i < targetList.Count; i++)
            {
                if (pairOfPoints.Count == 0)
                {
                    // Example: three points on an empty list give (p0, p1) and (p2, Vector3.zero).
                    AddFirstTarget(targetList[i], pairOfPoints);
                    isSecondPointAdded = false;
                }
                else
                {
                    PairOfTarget<Vector3> pair = pairOfPoints[pairOfPoints.Count - 1];

                    if(!isSecondPointAdded)
                    {
                        pair.second = targetList[i];
                        isSecondPointAdded = true;
                    }
                    else
                    {
                        AddFirstTarget(targetList[i], pairOfPoints);
                        isSecondPointAdded = false;
                    }
                }
            }
        }

        public static List<PairOfTarget<Vector3>> GetPointsFromTargets(List<PairOfTarget<Transform>> pairOfTargets)
        {
            List<PairOfTarget<Vector3>> pairOfPositionTargets = new List<PairOfTarget<Vector3>>();

            for (int i = 0; i < pairOfTargets.Count; i++)
            {
                // Every pair needs a non-null second. The index i lines up because exactly one
                // pair is appended per step.
                AddFirstTarget(pairOfTargets[i].first.position, pairOfPositionTargets);
                pairOfPositionTargets[i].second = pairOfTargets[i].second.position;
            }

            return pairOfPositionTargets;
        }

        private static void AddFirstTarget<T>(T target, List<PairOfTarget<T>> pairOfTargets)
        {
            // The new pair has only first set, and second keeps its type's default until it is
            // filled.
            PairOfTarget<T> pairOfTarget = new PairOfTarget<T>();
            pairOfTarget.first = target;
            pairOfTargets.Add(pairOfTarget);
        }

        public static void CreatePlayerPrefs()
        {
            // Only the key's presence matters here; the stored value is never read. Once this has
            // written the key, CheckTrainingVersion skips the upgrade, and the key is not saved to
            // disk at this point.
            if (!PlayerPrefs.HasKey("TrainingVersion"))
            {
                PlayerPrefs.SetFloat("TrainingVersion", 1.9f);
            }
        }

        public static void CheckTrainingVersion()
        {
            bool isUpgradeNeeded = false;

            // A missing key is the only trigger for the upgrade, and the key is written first so
            // the upgrade runs once.
            if (!PlayerPrefs.HasKey("TrainingVersion"))
            {
                PlayerPrefs.SetFloat("TrainingVersion", 1.9f);
                isUpgradeNeeded = true;

            }

            // We need to put the correct skills points in the old save data, and upgrade the schema file version
            if (isUpgradeNeeded)
            {
                PerformTrainingVersionUpdate();
                // The key is persisted only after the upgrade has saved the game data.
                PlayerPrefs.Save();
            }
        }

        private static void PerformTrainingVersionUpdate()
        {
            // This code is to recalculate the corrected amount of skill points obtained for training
            PlayerData userData = ManagementDataManager.GetInstance().MainPlayer.Data;
            PlayerData.PlayerFootballSkill[] skillsList = {
                PlayerData.PlayerFootballSkill.Power,
                PlayerData.PlayerFootballSkill.Control,
                PlayerData.PlayerFootballSkill.Technique,
                PlayerData.PlayerFootballSkill.Endurance,
                PlayerData.PlayerFootballSkill.Vision
            };             

            FootballSkillsData updateSkill = userData.FootballSkills;
            // Index i pairs SkillType i with skillsList[i], so the order of both must match.
            for (int i = 0; i < skillsToUpdate; i++)
            {
                // We need to get the level for each Training Type and sum the 'expected' points for that level
                SkillType trainingSkillType = (SkillType)i;
                int levelReached = Training.GetEarnedLevels(trainingSkillType);
                int guessedPoints = 0;
                // The table gives a fixed amount for the reached level, not a sum over levels. For
                // example, level 4 adds 10 and level 9 adds 4, and levels outside 1 to 9 add 0.
                switch(levelReached)
                {
                    case 1:
                        guessedPoints = 3;
                        break;
                    case 2:
                        guessedPoints = 6;
                        break;
                    case 3:
                        guessedPoints = 8;
                        break;
                    case 4:
                        guessedPoints = 10;
                        break;
                    case 5:
                        guessedPoints = 10;
                        break;
                    case 6:
                        guessedPoints = 10;
                        break;
                    case 7:
                        guessedPoints = 9;
                        break;
                    case 8:
                        guessedPoints = 8;
                        break;
                    case 9:
                        guessedPoints = 4;
                        break;
                    case 10:
                        guessedPoints = 0;
                        break;
                    default:
                        guessedPoints = 0;
                        break;
                }

                // Now update the skill depending on the current level
                PlayerData.PlayerFootballSkill skillUpdating = skillsList[i];
                switch (skillUpdating)
                {
                    case PlayerData.PlayerFootballSkill.Power:
                        {
                            updateSkill.power += guessedPoints;
                        }
                        break;
                    case PlayerData.PlayerFootballSkill.Control:
                        {
                            updateSkill.control += guessedPoints;
                        }
                        break;
                    case PlayerData.PlayerFootballSkill.Technique:
                        {
                            updateSkill.technique += guessedPoints;
                        }
                        break;
                    case PlayerData.PlayerFootballSkill.Endurance:
                        {
                            updateSkill.endurance += guessedPoints;
                        }
                        break;
                    case PlayerData.PlayerFootballSkill.Vision:
                        {
                            updateSkill.vision += guessedPoints;
                        }
                        break;
                }
            }            
            // The adjusted skills are applied back to the player data, and everything is saved.
            userData.ApplyData(updateSkill);
            SaveManager.SaveAll();
        }
    }
}

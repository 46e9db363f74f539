using System;
using UnityEngine;
using FootballManagement;
using GameLogic;
using LifeEvents;

/// <summary>
/// Describes the chosen training for the next run and it's own specific data.
/// Created with the schedule call, reset at the end of the training.
/// Singleton object.
/// Contains all the information about the scheduled training.
/// </summary>
public class ScheduledEnhancedTraining : ScheduledTraining
{
    /// <summary>
    /// Created lazily by Instance; one shared object serves every enhanced training.
    /// </summary>
    private static ScheduledEnhancedTraining instance;

    /// <summary>
    /// Specialization data for the enhanced trainings
    /// </summary>
    private ScheduledEnhancedTrainingData enhancedTrainingData;

    /// <summary>
    /// Callback when a new iteration has been happened.
    /// Returns the number of retries left
    /// </summary>
    public event Action<int> OnIterationIncrease;

    /// <summary>
    /// Private constructor used to create the singleton object
    /// </summary>
    protected ScheduledEnhancedTraining()
    {
        scheduled = false; // We avoid null pointer when trying to read data inside a void object
    }

    /// <summary>
    /// The singleton static instance of this class
    /// </summary>
    public static ScheduledEnhancedTraining Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScheduledEnhancedTraining();
            }
            return instance;
        }
    }

    /// <summary>
    /// CalledOnce from the GUI, creates the scheduled training object and initializes all the components needed for playing a tutorial.
    /// After creating the object, starts the game with the tutorial game mode in "training" mode.
    /// The result of the training must be returned to this object with the function Training_Completed().
    /// </summary>
    /// <param name="skillType">The type of training to schedule. Contains the icon, the name, description, etc</param>
    /// <param name="rewardType">The type of reward the training gives</param>
    /// <seealso cref="GameLogic.ScheduledTraining"/>
    public void Schedule(Utils.SkillType skillType, ScheduledTraining.RewardType rewardType = RewardType.Skill)
    {
        // The level is the main player's train level for this skill, indexed by the skill enum
        // value.
        int schemaLevel = ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel[(int)skillType];
        Schedule (skillType, schemaLevel, rewardType);
    }
	public void Schedule(Utils.SkillType skillType, int level, RewardType rewardType)
	{
		trainingData = new ScheduledTrainingData();
		// The schema file name is the skill name followed by the training schema extension.
		string schema = Utils.Skill.GetName(skillType) + StaticConf.Management.Training.TrainingSchemaExtension;
		trainingData.type = Utils.Skill.GetType(Utils.Skill.GetName(skillType));
		trainingData.rewardType = rewardType;
        trainingData.category = SoccerPhaseCategory.Training;
        // Sets the life-events program tag to "tutorial_" plus the skill name before scheduling.
        LifeEventsCache.SetKey ("tutorial_match_program_tag", "tutorial_"+Utils.Skill.GetName(skillType));
        Schedule(ref trainingData, schema, level);
    }

    public void ScheduleBonusStage(int level, RewardType rewardType)
    {
        trainingData = new ScheduledTrainingData();
        trainingData.type = Utils.SkillType.UNDEFINED;// We use this attribute in another way in this specific training
        trainingData.rewardType = rewardType;
        trainingData.category = SoccerPhaseCategory.Training;
        // Here the tag uses the bonus stage schema name instead of a skill name.
        LifeEventsCache.SetKey ("tutorial_match_program_tag", "tutorial_"+StaticConf.Management.Training.BonusStageSchema);
        Schedule(ref trainingData, StaticConf.Management.Training.BonusStageSchema, level);
    }

	/// <summary>
	/// Schedule the training file and configuration based in the parameters.
	/// </summary>
	/// <param name="trainingData">Training data (structure).</param>
	/// <param name="name">Name (of training file).</param>
	/// <param name="level">Level (of training file).</param>
	private void Schedule (ref ScheduledTrainingData trainingData,
		string name, int level)
	{
        // New data for each schedule; gainAmount, retry and iteration are all set below.
        enhancedTrainingData = new ScheduledEnhancedTrainingData();

        trainingData.level = level;
        // Ids are string hash codes; the points and vision getters compare against hashes of
        // literal schema names.
        trainingData.uniqueID = (name + "_" + trainingData.level).GetHashCode();
        trainingData.schema = name.GetHashCode();
        trainingData.mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
        trainingData.mainTeam       = (ManagementDataManager.GetInstance().MainPlayer.Club != null) ? ManagementDataManager.GetInstance().MainPlayer.Club : ManagementDataManager.GetInstance().GetTeamById(StaticConf.Management.Team.TrainingTeamId, TeamNotFoundReaction.LoadTeamsAsset);
        trainingData.adversaryTeam  = ManagementDataManager.GetInstance().GetTeamById(StaticConf.Management.Team.TutorialCpuTeamId, TeamNotFoundReaction.LoadTeamsAsset);
        // Changing skills to match the level of the training
        TeamSkills currentskills = trainingData.adversaryTeam.SkillsModifiedByLeagueAndTempMods;
        int noSkill = 0;  // Starts with 0 skills for the opponent.
        currentskills.attack = noSkill;
        currentskills.defense = noSkill;
        currentskills.midfield = noSkill;
        trainingData.adversaryTeam.Data.ApplyData(currentskills);
        trainingData.info = Utils.Training.LoadInfo(name,trainingData.level);
        trainingData.windForce = ((TrainingInfo)trainingData.info).WindForce;
		// The info must be an EnhancedTrainingInfo for this cast and for every later retry and
		// extra-kick check.
		enhancedTrainingData.gainAmount = ((EnhancedTrainingInfo)trainingData.info).GainAmount;
		trainingData.actionToPlay = ((TrainingInfo)trainingData.info).ActionToPlay;
        trainingData.setupName = ((TrainingInfo) trainingData.info).SetupName;
        trainingData.status = Status.Waiting;
        trainingData.loadFirstSchema = ((TrainingInfo)trainingData.info).LoadFirstSchema;
        enhancedTrainingData.retry = 0;
        enhancedTrainingData.iteration = 0;
        // Unlike the challenge schedule, no timers are started here.
        scheduled = true;
    }

    /// <summary>
    /// The penalty kick completes a shot
    /// </summary>
    public void IncreaseIteration()
    {
        // iteration and retry advance together, but CleanIteration resets only iteration and Reset
        // resets only retry.
        enhancedTrainingData.iteration++;
        enhancedTrainingData.retry++;
        if (OnIterationIncrease != null)
        {
            // Retries left = ExtraKicksNum - (iteration - 1), clamped to 0..3. With ExtraKicksNum
            // 2, iteration 1 gives 2 and iteration 4 gives -1, clamped to 0. Computed only when
            // someone listens.
            int numRetriesLeft = ((EnhancedTrainingInfo)trainingData.info).ExtraKicksNum - (enhancedTrainingData.iteration - 1);
            numRetriesLeft = Mathf.Clamp(numRetriesLeft, 0, 3);
            OnIterationIncrease(numRetriesLeft);
        }
    }

    /// <summary>
    /// The penalty kick has been completed
    /// </summary>
    public void CleanIteration()
    {
        enhancedTrainingData.iteration = 0;
    }

    /// <summary>
    /// Get current training schedule data for enhanced training.
    /// </summary>
    public ScheduledEnhancedTrainingData CurrentEnhancedData
    {
        get
        {
            return enhancedTrainingData;
        }
    }

    /// <summary>
    /// Checks if the training has completed all kicks  
    /// </summary>
    bool AreExtraKicksCompleted
    {
        get
        {
            // Completed once iteration exceeds ExtraKicksNum; with ExtraKicksNum 2 that is the
            // third increase. Counts as completed when nothing is scheduled.
            if(scheduled && enhancedTrainingData.iteration <= ((EnhancedTrainingInfo)trainingData.info).ExtraKicksNum)
            {
                return false;
            }
            return true;
        }
    }

    public void CompleteAllExtraKicks()
    {
        if(scheduled)
        {
            // Moves iteration one past the limit so AreExtraKicksCompleted turns true.
            enhancedTrainingData.iteration = ((EnhancedTrainingInfo)trainingData.info).ExtraKicksNum + 1;
        }
    }

    /// <summary>
    /// Checks if the success/failure based on goals of the training depending of if its a penalties training or a rest
    /// </summary>
    public bool ExtraKicksComplete()
    {
        // False only for a scheduled EXTRAKICK training with kicks still pending; any other shoot
        // type, or no schedule, gives true.
        if(scheduled && trainingData.info != null)
        {
            EnhancedTrainingInfo specializedinfo = (EnhancedTrainingInfo) trainingData.info;
            if(specializedinfo.extraShoot == EnhancedTrainingInfo.ExtraShootType.EXTRAKICK)
            {
                if(AreExtraKicksCompleted)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Checks if the success/failure based on goals of the training depending of if its a penalties training or a rest
    /// </summary>
    public bool ExtraTimeComplete()
    {
        if(scheduled && trainingData.info != null)
        {
            EnhancedTrainingInfo specializedinfo = (EnhancedTrainingInfo) trainingData.info;
            if(specializedinfo.extraShoot == EnhancedTrainingInfo.ExtraShootType.EXTRATIME)
            {
                TrainingWatchers watchers = GameplayComponents.Instance.
                GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher);
                float currentTime = watchers.TimeCounter;

                // Strict comparison: a time counter equal to ExtraTime still counts as not
                // complete.
                if(specializedinfo.ExtraTime < currentTime)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return true;
    }

    public PointsInfo GetPointsTrainingInfo()
    {
        if (scheduled)
        {
            // Matched by hashing the schema names; for these four schemas the info must be a
            // PointsInfo.
            if (trainingData.schema == "endurance_training".GetHashCode() ||
               trainingData.schema == "control_training".GetHashCode() ||
               trainingData.schema == "enduranceFeat_training".GetHashCode() ||
               trainingData.schema == "controlFeat_training".GetHashCode())
            {
                return (PointsInfo)trainingData.info;
            }
        }
        return null;
    }

    public BaseMinigame GetControlMinigame()
    {
        if (scheduled)
        {
            // The cast throws for any scheduled training whose info is not a ControlInfo.
            return ((ControlInfo)trainingData.info).ballEntranceMinigame;
        }
        return null;
    }

    public int GetExtraKicks()
    {
        if (scheduled)
        {
            // 0 when nothing is scheduled.
            return ((EnhancedTrainingInfo)trainingData.info).ExtraKicksNum;
        }
        return 0;
    }


    public VisionInfo GetVisionTrainingInfo()
    {
        if (scheduled)
        {
            // Both the plain and the feat vision schema carry a VisionInfo.
            if (trainingData.schema == "vision_training".GetHashCode())
            {
                return (VisionInfo)trainingData.info;
            }
            if(trainingData.schema == "visionFeat_training".GetHashCode())
            {
                return (VisionInfo)trainingData.info;
            }
        }
        return null;
    }

    /// <summary>
    /// Reset the current status of the schedule training after a failure
    /// </summary>
    override public void Reset()
    {
        // retry is zeroed before base resets the status; iteration is left as it is.
        enhancedTrainingData.retry = 0;
        base.Reset();
    }

    public bool IsControlType()
    {
        if (IsScheduled)
        {
            // Both CONTROL and CONTROL_FEAT count; bonus stages, typed UNDEFINED, never do.
            if (trainingData.type == Utils.SkillType.CONTROL || trainingData.type == Utils.SkillType.CONTROL_FEAT)
            {
                return true;
            }
        }
        return false;
    }
        
    /// <summary>
    /// A struct, so CurrentEnhancedData hands out a copy; changes to it do not reach the schedule.
    /// </summary>
    public struct ScheduledEnhancedTrainingData
    {
        public int gainAmount;
        public int iteration;
        public int retry;
    }
}

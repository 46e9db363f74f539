using UnityEngine;
using FootballManagement;
using GameLogic;
using Utils;

/// <summary>
/// Describes the chosen challenge training for the next run.
/// Created with the schedule call, reset at the end of the training.
/// Singleton object.
/// Contains all the information about the scheduled training.
/// </summary>
public class ScheduledChallengeTraining : ScheduledTraining
{
    /// <summary>
    /// The static reference to the singleton object
    /// </summary>
    private static ScheduledChallengeTraining instance=null;

    /// <summary>
    /// Specialization data for the challenge trainings
    /// </summary>
    ScheduledChallengeTrainingData challengeTrainingData;

    /// <summary>
    /// Told the outcome each time ComputeReward runs. Neither Exit nor Reset clears it, so it stays
    /// set for later schedules.
    /// </summary>
    System.Action<bool> rewardCallBack;
    /// <summary>
    /// Private constructor used to create the singleton object
    /// </summary>
    protected ScheduledChallengeTraining()
    {
        scheduled = false; // We avoid null pointer when trying to read data inside a void object
    }
    /// <summary>
    /// The singleton static instance of this class
    /// </summary>
    public static ScheduledChallengeTraining Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScheduledChallengeTraining();
            }
            return instance;
        }
    }

    public System.Action<bool> RewardCallBack
    {
        get
        {
            return rewardCallBack;
        }
        set
        {
            rewardCallBack = value;
        }
    }

    /// <summary>
    /// CalledOnce from the GUI, creates the scheduled training object and initializes all the components needed for playing a tutorial.
    /// After creating the object, starts the game with the tutorial game mode.
    /// The result of the training must be returned to this object with the function Training_Completed().
    /// </summary>
    /// <param name="challengeType">The type of training to schedule. Contains the icon, the name, description, etc</param>
    /// <param name="level">The level of the challenge</param>
    /// <seealso cref="GameLogic.ScheduledTraining"/>
    public void Schedule(ChallengeType challengeType, int level)
    {
        // A fresh struct on every schedule, so no field from the previous training carries over.
        trainingData = new ScheduledTrainingData();
        trainingData.type = SkillType.UNDEFINED;
        trainingData.rewardType = RewardType.Challenge; //We know there are not relation info so Challenge is the only option
        trainingData.category = SoccerPhaseCategory.Challenge;
        string schema = Challenge.GetName(challengeType); //Challenge name and challenge schema are the same
        Schedule(ref trainingData, schema, level);
    }

    private void Schedule (ref ScheduledTrainingData trainingData,
		string name, int level)
    {
        // New challenge data for every schedule, so prize is back to its default.
        challengeTrainingData = new ScheduledChallengeTrainingData();

        trainingData.level = level;
        // Ids are string hash codes, so comparisons elsewhere must hash the same strings; e.g.
        // name "dribble" at level 3 hashes "dribble_3".
        trainingData.uniqueID = (name + "_" + trainingData.level).GetHashCode();
        trainingData.schema = name.GetHashCode();
        trainingData.mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
        // Uses the player's club when there is one, otherwise the training team.
        trainingData.mainTeam       = (ManagementDataManager.GetInstance().MainPlayer.Club != null) ? ManagementDataManager.GetInstance().MainPlayer.Club : ManagementDataManager.GetInstance().GetTeamById(StaticConf.Management.Team.TrainingTeamId, TeamNotFoundReaction.LoadTeamsAsset);
        trainingData.adversaryTeam  = ManagementDataManager.GetInstance().GetTeamById(StaticConf.Management.Team.TutorialCpuTeamId, TeamNotFoundReaction.LoadTeamsAsset);
        // Changing skills to match the level of the challenge
        TeamSkills currentskills = trainingData.adversaryTeam.SkillsModifiedByLeagueAndTempMods;
        int noSkill = 0;  // Starts with 0 skills for the opponent.
        currentskills.attack = noSkill;
        currentskills.defense = noSkill;
        currentskills.midfield = noSkill;
        // The opponent's attack, defense and midfield are applied as 0 before the training info is
        // loaded.
        trainingData.adversaryTeam.Data.ApplyData(currentskills);
        
        // The loaded info must be a TrainingInfo for these casts and a ChallengeTrainingInfo for
        // StartTimers, or the casts throw.
        trainingData.info = Utils.Training.LoadInfo(name, trainingData.level);
        trainingData.windForce = ((TrainingInfo)trainingData.info).WindForce;
        trainingData.actionToPlay = ((TrainingInfo)trainingData.info).ActionToPlay;
        trainingData.setupName = ((TrainingInfo) trainingData.info).SetupName;
        trainingData.status = Status.Waiting;
        trainingData.loadFirstSchema = ((TrainingInfo) trainingData.info).LoadFirstSchema;
        challengeTrainingData.challengeType = Utils.Challenge.GetType(name);
        // Set before StartTimers so CurrentStatus, Reset and ComputeReward act on this data.
        scheduled = true;
        StartTimers();
    }

    public ScheduledChallengeTrainingData CurrentChallengeData
    {
        get
        {
            return challengeTrainingData;
        }
    }

    /// <summary>
    /// True only for a scheduled training whose status is Completed; Successfull alone earns no
    /// reward. The callback hears false in every other case.
    /// </summary>
    public bool ComputeReward()
    {
        if(scheduled && trainingData.status == Status.Completed)
        {
            if (rewardCallBack != null)
            {
                rewardCallBack(true);
            }
            return true;
        }
        if (rewardCallBack != null)
        {
            rewardCallBack(false);
        }
        return false;
    }

    /// <summary>
    /// Reset the current status of the schedule training after a failure
    /// </summary>
    override public void Reset()
    {
        // base.Reset puts status back to Waiting. Timers restart only while a training is still
        // scheduled.
        base.Reset();
        if (scheduled)
        {
            StartTimers();
        }
    }

    /// <summary>
    /// Method to start timers before starting centering.
    /// </summary>
    private void StartTimers ()
    {
        // Start the global countdown timer (if not already started)
        if (!GameTimerHUB.Instance.IsTimerRunning (TimerType.GlobalCountdown)) {
            // Both timers are set up only when the global countdown is not running, so a Reset
            // during a running countdown keeps both times.
            GameTimerHUB.Instance.SetInitTimeComponent (TimerType.GlobalCountdown,
                ((ChallengeTrainingInfo)trainingData.info).GlobalTimer
            );
            // Start the execution time of the training (if not already started)
            if (!GameTimerHUB.Instance.IsTimerRunning (TimerType.TrainingCountUp)) {
                GameTimedComponent timer = GameTimerHUB.Instance.GetGameTimedComponent (TimerType.TrainingCountUp);
                // The start time is reset before starting, so each new countdown gets a fresh
                // count-up.
                timer.ResetInitTime ();
                GameTimerHUB.Instance.StartTimer (TimerType.TrainingCountUp);
            }
        }
    }

    /// <summary>
    /// Challenge-only data. prize is never written in this class.
    /// </summary>
    public struct ScheduledChallengeTrainingData
    {
        public ChallengeType challengeType;
        public ChallengePrize prize;
    }
}

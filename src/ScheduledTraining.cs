using UnityEngine;
using FootballManagement;
using GameLogic;

/// <summary>
/// Describes the chosen training for the next run and it's own specific data.
/// Created with the schedule call, reset at the end of the training.
/// Singleton object.
/// Contains all the information about the scheduled training.
/// </summary>
public class ScheduledTraining
{
    /// <summary>
    /// The types of rewards the training can give
    /// </summary>
    public enum RewardType
    {
        Skill,
        Relation,
        Challenge,
        BonusCoach,
        BonusTrainer
    }

    /// <summary>
    /// Status of a training. Describes if the training has been completed and how
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Waiting is 0, so a default ScheduledTrainingData starts out Waiting.
        /// </summary>
        Waiting = 0,
        Successfull,
        Failure,
        /// <summary>
        /// The challenge reward is granted only for Completed.
        /// </summary>
        Completed
    }

    // To avoid crashes if someone use the training data without schedule first we need a
    // data type that can be used to access the training instead of set up only enhanced train.
    protected ScheduledTraining()
    {
        // Until a subclass schedules, the setters and Reset leave the data untouched.
        scheduled = false;
    }
    /// <summary>
    /// Data of the scheduled training, shared by the challenge and enhanced trainings.
    /// </summary>
    protected ScheduledTrainingData trainingData;

    /// <summary>
    /// Structure containing all the information about a scheduled training.
    /// It's a data only structure, all the logic about it is done by the functions and getters of other objects.
    /// </summary>
    public struct ScheduledTrainingData
    {
        public Player mainPlayer; //MODIFICACION BLOQUE ENTRENAMIENTO PARA GESTION DE JUGADORES
        public Team mainTeam; //MODIFICACION BLOQUE ENTRENAMIENTO PARA GESTION DE EQUIPOS
        public Team adversaryTeam;
        public int level;
        public int uniqueID;
        public int schema; //MODIFICACION BLOQUE ENTRENAMIENTO: los esquemas ya existentes se nombran según los 6 tipos de entrenamiento
        public Utils.SkillType type;
        public ScriptableObject info;
        public Vector3 windForce;
		public string setupName;
        public Status status;
        public int actionToPlay;  //Replace32Phase Script: Let's defines what action type the training is using.
        public RewardType rewardType; //interface mensajes relaciones y reconocimiento
        public UIMenu.TeamType relationTeamType; //interface mensajes relaciones y reconocimiento
        public SoccerPhaseCategory category;
        public bool loadFirstSchema;//BLOQUE ENTRENAMIENTO: es para diferenciar los entrenamientos de habilidades intermedios de habilidades extra
    }

   
    /// <summary>
    /// Exit clears this flag but leaves trainingData as it was, so CurrentData still returns the
    /// last values.
    /// </summary>
    protected bool scheduled;
    /// <summary>
    /// Setter for the status, to avoid handling the data objects. It's used to set success/failure before reporting the end of the training
    /// </summary>
    /// <param name="value"> The status to assign to the scheduled training. Normal flows would only accept success and failure</param>
    /// <returns>none</returns>
    public Status CurrentStatus
    {
        set
        {
            // Writes are silently dropped when nothing is scheduled.
            if (scheduled)
            {
                trainingData.status = value;
            }
        }
    }

    /// <summary>
    /// Setter for the relation Team Type
    /// </summary>
    /// <param name="value"> Relation Team. It could be red or blue team</param>
    /// <returns>none</returns>
    public UIMenu.TeamType RelationTeamType
    {
        set
        {
            if (scheduled)
            {
                trainingData.relationTeamType = value;
            }
        }
    }
    /// <summary>
    /// Resets the scheduled training, only used when a training needs to be restarted.-
    /// </summary>
    public virtual void Reset()
    {
        if (scheduled)
        {
            // Only the status goes back; level, teams and info stay.
            trainingData.status = Status.Waiting;
        }
    }
    /// <summary>
    /// Exits the training, it shouldn't be reused without being scheduled again first
    /// </summary>
    public void Exit()
    {
        // trainingData is kept; scheduling again replaces it.
        scheduled = false;
    }

    /// <summary>
    /// Knows if currently there's any training scheduled
    /// </summary>
    public bool IsScheduled
    {
        get
        {
            return scheduled;
        }
    }
    /// <summary>
    /// Access to the current data of a training. The consistency of this data is not granted if no training has been scheduled first.
    /// </summary>
    public ScheduledTrainingData CurrentData
    {
        get
        {
            return trainingData;
        }
    }
}

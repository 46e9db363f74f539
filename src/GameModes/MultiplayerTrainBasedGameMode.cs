/*
 * Online training modes built on EnhancedTrainingGameMode. Their data carries a skill type and
 * level, retry and quit commands, and overridable lifecycle hooks. Before the match data is built,
 * OnPreload schedules an enhanced training for that skill and level. MultiplayerTrainGameModeData
 * adds a retry counter that permits exit once it reaches zero.
 */
using Utils;

namespace GameModes
{
    public class MultiplayerTrainBasedGameModeData : MultiplayerGameModeData
    {
        protected int _level;
        protected SkillType _skillType;
        public GameCommand retryCommand;
        public GameCommand quitCommand;

        public MultiplayerTrainBasedGameModeData(SkillType skillType, int level)
        {
            _level = level;
            _skillType = skillType;
        }

        public int level { get { return _level; } }
        public SkillType skillType { get { return _skillType; } }

        public virtual bool CanExit()
        {
            return true;
        }

        public virtual void OnEnd()
        {
        }
        public virtual void OnRetry()
        {
        }
        public virtual void OnExit()
        {
        }

        /// <summary>
        /// Schedules with a Skill reward, and runs again on every GetScheduledTrainingData call.
        /// </summary>
        public virtual void OnPreload()
        {
            ScheduledEnhancedTraining.Instance.Schedule(_skillType, _level, ScheduledTraining.RewardType.Skill);
        }
    }

    public abstract class MultiplayerTrainBasedGameMode : EnhancedTrainingGameMode
    {
        public MultiplayerTrainBasedGameMode(GameMode gameMode)
            : base(gameMode, GameModeGroup.Online)
        {
            // Starts with POWER at level 0 until gameModeData is replaced.
            gameModeData = new MultiplayerTrainBasedGameModeData(Utils.SkillType.POWER, 00);
        }

        protected MultiplayerTrainBasedGameModeData multiplayerTrainBasedGameModeData
        {
            get { return gameModeData as MultiplayerTrainBasedGameModeData; }
        }

        /// <summary>
        /// Preload runs first, so scheduling happens before the base reads the enhanced training's
        /// current data. Stadium loading does not take this path.
        /// </summary>
        protected override ScheduledTraining.ScheduledTrainingData GetScheduledTrainingData()
        {
            if (multiplayerTrainBasedGameModeData != null)
            {
                multiplayerTrainBasedGameModeData.OnPreload();
            }
            return base.GetScheduledTrainingData();
        }

        protected override string OnGetSetupSequence()
        {
            return "MultiplayerTraining";
        }
    }

    public class MultiplayerTrainGameModeData : MultiplayerTrainBasedGameModeData
    {
        private int _retry;
        public MultiplayerTrainGameModeData(SkillType skillType, int level, int retry)
            : base(skillType, level)
        {
            _retry = retry;
        }

        public int retry { get { return _retry; } }

        /// <summary>
        /// Each end uses up one retry. Example: starting at 2, the first OnEnd leaves 1, so CanExit
        /// is false; the second leaves 0, so CanExit is true.
        /// </summary>
        public override void OnEnd()
        {
            _retry--;
        }

        /// <summary>
        /// A counter that starts at 0 or below allows exit at once.
        /// </summary>
        public override bool CanExit()
        {
            return _retry <= 0;
        }
    }

    public class MultiplayerTrainGameMode : MultiplayerTrainBasedGameMode
    {
        public MultiplayerTrainGameMode()
        : base(GameMode.MultiplayerTrain)
        {
        }
    }
}

/*
 * Builds the four behaviour factories the simulator uses, one each for phase, outcome, actor and
 * director behaviours. Each method creates a new ObjectFactory keyed by the string-hash ints in
 * StaticConf.Behaviours. For each key it registers a delegate that calls the matching behaviour
 * type's static Create. Nothing is shared between calls, so every call returns an independent
 * factory. SimulatorConfiguration.Load calls each method once and keeps the results for its
 * dispatchers and builders.
 */
namespace MatchSimulator
{
    /// <summary>
    /// Contains methods for instantiating the different behaviour factories.
    /// </summary>
    public static class Factories
    {
        #region Phase

        /// <summary>
        /// Keys come from StaticConf.Behaviours.Phase, not StaticConf.ID.Phase, and the two classes
        /// use different strings, so a phase id such as shoot is not a key here.
        /// </summary>
        public static ObjectFactory<int, IPhaseBehaviour> NewPhaseBehavioursFactory()
        {
            ObjectFactory<int, IPhaseBehaviour> outFactory =
                new ObjectFactory<int, IPhaseBehaviour>();

            // Each lambda defers Create, so no behaviour object exists until the factory invokes
            // the delegate; how often that happens is decided by ObjectFactory.
            outFactory.Register(StaticConf.Behaviours.Phase.default_time, () => DefaultTimePhaseBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Phase.auto, () => CpuStandardPhaseBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Phase.auto_plain_attack, () => CpuPlainAttackPhaseBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Phase.cpu_contact, () => CPUContactPhaseBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Phase.human_contact, () => HumanContactPhaseBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Phase.cpu_injury, () => CPUInjuryPhaseBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Phase.human_injury, () => HumanInjuryPhaseBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Phase.standard_shoot, () => StandardShootBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Phase.training, () => StandardTrainingBehaviour.Create());
            return outFactory;
        }

        #endregion

        #region Outcome

        /// <summary>
        /// Registers twelve outcome keys; goalpost, mate_goalpost, crossbar and mate_crossbar
        /// appear in StaticConf.ID.Outcome but have no key in StaticConf.Behaviours.Outcome, so no
        /// creator is registered for them here.
        /// </summary>
        public static ObjectFactory<int, IOutcomeBehaviour> NewOutcomeBehavioursFactory()
        {
            ObjectFactory<int, IOutcomeBehaviour> outFactory =
                new ObjectFactory<int, IOutcomeBehaviour>();

            outFactory.Register(StaticConf.Behaviours.Outcome.no_effect, () => NoEffectOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.advance_pitch, () => AdvancePitchOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.change_possession, () => ChangePossessionOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.contact, () => ContactOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.goal, () => GoalOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.assist, () => AssistOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.corner, () => CornerOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.yellow_card, () => YellowCardOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.red_card, () => RedCardOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.injury, () => InjuryOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.success, () => SuccessOutcomeBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Outcome.failure, () => FailureOutcomeBehaviour.Create());

            return outFactory;
        }

        #endregion

        #region Actor

        /// <summary>
        /// Five actor keys: two team behaviours (simple_team, simple_train_team) and three player
        /// behaviours (simple_cpu_player, simple_human_player, training_human_player).
        /// </summary>
        public static ObjectFactory<int, IActorBehaviour> NewActorBehavioursFactory()
        {
            ObjectFactory<int, IActorBehaviour> outFactory =
                new ObjectFactory<int, IActorBehaviour>();

            outFactory.Register(StaticConf.Behaviours.Actor.simple_cpu_player, () => SimpleCPUPlayerBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Actor.simple_human_player, () => SimpleHumanPlayerBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Actor.simple_team, () => SimpleTeamBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Actor.simple_train_team, () => TrainingTeamBehaviour.Create());
            outFactory.Register(StaticConf.Behaviours.Actor.training_human_player, () => TrainingHumanPlayerBehaviour.Create());
            return outFactory;
        }

        #endregion

        #region Director

        /// <summary>
        /// Director keys use the same strings as StaticConf.ID.Director, so soccer_director here
        /// and the id SimulatorTools passes to the director builder hold the same int value.
        /// </summary>
        public static ObjectFactory<int, IDirectorBehaviour> NewDirectorBehavioursFactory()
        {
            ObjectFactory<int, IDirectorBehaviour> outFactory =
                new ObjectFactory<int, IDirectorBehaviour>();

            outFactory.Register(StaticConf.Behaviours.Director.soccer_director, () => SoccerDirector.Create());
            outFactory.Register(StaticConf.Behaviours.Director.training_director, () => TrainingDirector.Create());

            return outFactory;
        }

        #endregion
    }
}

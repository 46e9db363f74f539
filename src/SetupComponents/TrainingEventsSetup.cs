/*
 * Registers a life-events extractor for training with LifeEventsManager on Init and removes it on
 * Deinit, both keyed by ExtractorId.TrainingTutorial.
 */
using LifeEvents;

namespace SetupComponents
{
    public class TrainingEventsSetup : GameSetupComponent
    {
        private static readonly int id = "TrainingEventsSetup".GetHashCode();
        public static int ID { get { return id; } }

        private TrainingEventsSetup()
        { }

        public static TrainingEventsSetup Create()
        {
            return new TrainingEventsSetup();
        }

        public override void Init (GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // A new extractor is built on every Init, using a LifeEventsTrainingEventsConfigurator
            // with the multi-extractor and random regroup modes.
            LifeEventsExtractor trainingEventsExtractor = new LifeEventsExtractor(new LifeEventsTrainingEventsConfigurator(), 1.0f, ExtractorType.MultiExtractor, RegroupType.RegroupRandom);
            LifeEventsManager.Instance.AddExtractor ( StaticConf.LifeEvents.ExtractorId.TrainingTutorial, 1, trainingEventsExtractor, true );
        }

        public override void Deinit (GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // Removal goes by id alone, so it must match the id used in Init.
            LifeEventsManager.Instance.RemoveExtractor ( StaticConf.LifeEvents.ExtractorId.TrainingTutorial );
        }
    }
}

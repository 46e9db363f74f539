/*
 * Builds a new factory on each call that maps batch IDs to the creator of their batch type.
 * Several IDs share one creator; for example, the three environment setup IDs all produce
 * SetupEnvironmentBatch.
 */
namespace Factories {

    public static class Batch {

        public static ObjectFactory<StaticConf.BatchID, BaseCommandsBatch> GetFactory() {
            ObjectFactory<StaticConf.BatchID, BaseCommandsBatch> factory = new ObjectFactory<StaticConf.BatchID, BaseCommandsBatch>();

            factory.Register(StaticConf.BatchID.SetupEnvironment, SetupEnvironmentBatch.Create);
            factory.Register(StaticConf.BatchID.SetupTrainingEnvironment, SetupEnvironmentBatch.Create);
            factory.Register(StaticConf.BatchID.SetupTackleQTEEnvironment, SetupEnvironmentBatch.Create);

            factory.Register(StaticConf.BatchID.SetupRegularShoot, SetupShootBatch.Create);
            factory.Register(StaticConf.BatchID.SetupTrainingShoot, SetupShootBatch.Create);
            factory.Register(StaticConf.BatchID.SetupTackleQTE, SetupShootBatch.Create);
            
            // Regular, penalty, training and tackle shooting all create the same ShootBatch type.
            factory.Register(StaticConf.BatchID.RegularShoot, ShootBatch.Create);
            factory.Register(StaticConf.BatchID.PenaltyShoot, ShootBatch.Create);
            factory.Register(StaticConf.BatchID.TrainingShoot, ShootBatch.Create);
            factory.Register(StaticConf.BatchID.TackleQTE, ShootBatch.Create);

            // Cleanup for the regular, training and tackle modes shares CleanEnvironmentBatch.
            factory.Register(StaticConf.BatchID.CleanEnvironment, CleanEnvironmentBatch.Create);
            factory.Register(StaticConf.BatchID.CleanTrainingEnvironment, CleanEnvironmentBatch.Create);
            factory.Register(StaticConf.BatchID.CleanTackleQTEEnvironment, CleanEnvironmentBatch.Create);

            factory.Register(StaticConf.BatchID.PostGame, PostGameBatch.Create);
            factory.Register(StaticConf.BatchID.Replay, ReplayBatch.Create);

            // Challenge training reuses the setup and shoot batch types of the other shooting
            // modes.
            factory.Register(StaticConf.BatchID.SetupChallengeTrainingShoot, SetupShootBatch.Create);
            factory.Register(StaticConf.BatchID.ChallengeTrainingShoot, ShootBatch.Create);

            factory.Register(StaticConf.BatchID.InitGame, InitGameBatch.Create);

            return factory;
        }
    }
}

/*
 * Prepares a shot training exercise and tunes the opposing goalkeeper before the command sequence
 * continues. It gets a setup ID from the scheduled training, creates and initialises that setup,
 * and stores it on the shared ShootParam. It then sets the goalkeeper's animation skill level from
 * the main player's equipped Power skill, judged by ball distance on a regular field.
 */
using UnityEngine;

public class SetupTrainingStartCommand: BaseCommand
{
    protected SetupEnvironmentParam param;

    [SerializeField]
    private float powerInfluence;

    //Senza CreateAssetMenu
    public static SetupTrainingStartCommand Create()
    {
        return ScriptableObject.CreateInstance<SetupTrainingStartCommand>();
    }

    protected override void Execute_pv()
    {
        ShootParam s_Parameters = parameters as ShootParam;

        //Qui collego l'esercizio con il giusto TrainingSetup
        int setupID = 0;

        // This must run before the factory call, because it fills setupID; subclasses can override
        // it to choose the setup another way.
        SetupScheduledTraining(out setupID);

        if(s_Parameters.trainingSetup != null)
            s_Parameters.trainingSetup = null;

        s_Parameters.trainingSetup = Factories.TrainingsSetups.GetFactory().New(setupID);
        s_Parameters.trainingSetup.Init();

        GameObject s_ObjPlayer = MatchResourcesManager.Instance.GetObjectByID("Player");
        MatchResourcesManager.Instance.ReleaseObject(s_ObjPlayer);

        AI.Player s_PlayerAI = s_ObjPlayer.GetComponent<AI.Player>();

        float s_SkillLevel = Utils.Game.GetGoalkeeperSkillLevel(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip.Power01);

        Utils.Game.KeeperSkillByBallDistance s_BallDistanceEvaluator = new Utils.Game.KeeperSkillByBallDistanceOnRegularField();

        s_PlayerAI.MyTeam.Opponent.Goalkeeper.SetAnimationSkillLevel(s_SkillLevel,s_BallDistanceEvaluator); 

        commandEndCallback();
    }

    public override void Reset()
    {
    
    }

    protected virtual void SetupScheduledTraining(out int factoryID)
    {
        // The ID is the hash code of the current setup name, so the factory must key its setups by
        // that same hash; each call also adds one iteration to the scheduled training.
        factoryID = ScheduledEnhancedTraining.Instance.CurrentData.setupName.GetHashCode();
        ScheduledEnhancedTraining.Instance.IncreaseIteration();
    }
}

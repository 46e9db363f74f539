/*
 * Starts the kicked ball's flight. It raises a human Kick event and makes the player visible. If a
 * power-up is selected, it resumes the paused field animation and shoots at once; otherwise it
 * waits for the animation's TouchBall event and shoots then. The shot runs the predicted
 * player-shot trajectory on the ball's kinematic force system and then plays the field simulation.
 */
using UnityEngine;

public class ShootBallCommand: BaseCommand
{
    private SoccerPlayingField soccerPlayingField;
    private BallForcesSystem ballForces;

    //Senza CreateAssetMenu
    public static ShootBallCommand Create()
    {
        return ScriptableObject.CreateInstance<ShootBallCommand>();
    }

    protected override void Execute_pv()
    {
        // These are kept in fields because StartShoot may run later, from the animation event
        // callback, after Execute_pv has returned.
        soccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
        GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents).NotifyEventAsHuman(GameEvent.Kick);
       
        GameObject s_ObjBall = MatchResourcesManager.Instance.GetObjectByID("Ball");
        ballForces = s_ObjBall.GetComponent<BallForcesSystem>();
        MatchResourcesManager.Instance.ReleaseObject(s_ObjBall);

        ShootParam s_params = parameters as ShootParam;

        ShowPlayer();

        if (s_params.powerUpSelected != ShootPowerUp.None)
        {
            soccerPlayingField.PauseAnimation(false);//Parte la ripresa dall'azione
            StartShoot();
        }
        else
            soccerPlayingField.Subscribe(name.GetHashCode(), (uint)PlayableEventType.TouchBall, AnimEvent);
    }

    private void ShowPlayer()
    {
        GameObject s_ObjPlayer = MatchResourcesManager.Instance.GetObjectByID("Player");
        PlayerConfiguration cfg = s_ObjPlayer.GetComponent<PlayerConfiguration>();
        cfg.SetRender(true);
        MatchResourcesManager.Instance.ReleaseObject(s_ObjPlayer);
    }

    private void AnimEvent(EventInfo iInfo)
    {
        // The listener is removed before shooting so it does not stay registered after the kick
        // has started.
        soccerPlayingField.Unsubscribe(name.GetHashCode());
        StartShoot();
    }

    private void StartShoot()
    {
        // START THE SOUND 
        StadiumAmbienceManager.Instance.PlayEventSound("kick");

        PredictBallTrajectory pbt = GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);
        int cachesLength;
        BallPrediction.PredictionResultType resultType;
        BallPrediction.PredictionValues[] s_SimulationLookup = pbt.GetPredictionPlayerShoot(out cachesLength, out resultType);

        ballForces.StartSystemKinematic(ref s_SimulationLookup, cachesLength,Vector3.zero, false);

        soccerPlayingField.PlaySimulation();
        // The command ends as soon as the simulation starts; it does not wait for the ball's
        // flight to finish.
        commandEndCallback();
    }

    protected override void Interrupt_pv()
    {
        soccerPlayingField.Unsubscribe(name.GetHashCode());
        base.Interrupt_pv();
    }

}

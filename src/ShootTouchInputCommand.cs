using UnityEngine;

/// <summary>
/// Command that waits for the touch on the ball, turns the touch point into spin, and computes the
/// final impulse before the kick is simulated.
/// </summary>
public class ShootTouchInputCommand : BaseCommand
{
    public ShootTouchInputParam shootTouchInputParam;

    protected SphereTouchDetector sphereTouchDetector;
	protected BallForcesSystem ballForces;
    protected Transform ballTransform;

    //Senza CreateAssetMenu
    public static ShootTouchInputCommand Create()
    {
        return ScriptableObject.CreateInstance<ShootTouchInputCommand>();
    }

    protected virtual void InternalExecute_pv() { }

    protected override void Execute_pv()
    {
        sphereTouchDetector = GameplayComponents.Instance.GetObjectComponent<SphereTouchDetector>(StaticConf.GameComponentsID.SphereTouchDetector);

        sphereTouchDetector.EndCallBack = OnEndCallBack;
        sphereTouchDetector.EndWaitTime = 1f;
        sphereTouchDetector.enabled = true;

        // The ball references are cached and fetched again only after Reset clears them.
        if(!ballForces)
        {
            GameObject s_ObjBall = MatchResourcesManager.Instance.GetObjectByID("Ball");
            ballForces = s_ObjBall.GetComponent<BallForcesSystem>();
            ballTransform = s_ObjBall.transform;
            MatchResourcesManager.Instance.ReleaseObject(s_ObjBall);
        }

        sphereTouchDetector.enabled = true;

        InternalExecute_pv();
    }

    /// <summary>
    /// Maps a touch offset from the ball centre to a spin in -1..1. Offsets inside the dead zone
    /// become 0. Outside it the value is rescaled so the zone edge maps to 0 and 1 maps to 1. For
    /// example, with a dead zone of 0.2, an input of 1 gives 1.25 * 1 - 0.25 = 1, and an input of
    /// 0.2 gives 0.
    /// </summary>
    protected void SpinTouchZones(Vector2 spin, out Vector2 outSpin)
    {
        // 1 se il centro della palla è dentro la zona attiva
        // 0 se il centro della palla è fuori dalla zona attiva 
        // il calcolo di spin viene fatto prima di effetto magnus
        // il segno non dipende dal lato della palla a cui si è applicato lo spin
        float deadZone = shootTouchInputParam.deadSpinZoneDelta *ballForces.Radius;

        outSpin.x = Mathf.Abs(spin.x) < deadZone ? 0: spin.x;
        outSpin.y = Mathf.Abs(spin.y) < deadZone ? 0 : spin.y;

        outSpin.x = outSpin.x / ballForces.Radius;
        outSpin.y = outSpin.y / ballForces.Radius;

        // A zero value stays zero, which avoids the constant offset moving a dead-zone result away
        // from 0.
        outSpin.x = outSpin.x != 0 ? Mathf.Sign(outSpin.x) * ((-1 / (deadZone - 1)) * Mathf.Abs(outSpin.x) + deadZone / (deadZone - 1)): 0;
        outSpin.y = outSpin.y != 0 ? Mathf.Sign(outSpin.y) * ((-1 / (deadZone - 1)) * Mathf.Abs(outSpin.y) + deadZone / (deadZone - 1)) : 0;
      
        //clampo i valori così non rischiamo di andare a 0 di nuovo
        outSpin.x = Mathf.Clamp(outSpin.x, -1, 1);
        outSpin.y = Mathf.Clamp(outSpin.y, -1, 1);
    }

    //Per le sfere in aria e a terra
    protected void ComputeFinalImpulse(Vector3 startImpulse, Vector2 startSpin,out Vector3 outImpulse, out Vector2 outSpin)
    {
        // outSpin is filled here first, but its y value is overwritten at the end of the method.
        SpinTouchZones(startSpin,out outSpin);

        float isOnGround = ballForces.IsOnFloor(ballTransform.position, ballForces.FloorY);

        ShootParam s_Param = parameters as ShootParam ;
        outImpulse = startImpulse;
        Vector3 ballImpulseNormalized = startImpulse.normalized;
        Vector3 ballHorizontalImpulse = startImpulse;
        ballHorizontalImpulse.y = 0;

        float kick_Y_Component = 0;
        //user spin positive up (0,1)

        //LO SPIN E' USATO PER EFFETTUARE CURVE E LUNGHEZZE, BISOGNA DIMINUIRLO SE LA PALLA E' IN ARIA.
        //        IL FORCE MODULE DIMINUISCE PERCHE' VIENE MOLTIPLICATO PER UN VALORE COMPRESO TRA 0 E 1
        //        CONO IL MOOLTIPLICATIVO SI COMPORTA DA IMPULSE CAP, (UPPER LIMIT NON RIUSCIAMO A SOSTITUIRLO DOPO COMPUTE INTEGRATION)
        if(outSpin.y > 0)
        {
            kick_Y_Component = (1 - isOnGround) * outSpin.y;
            kick_Y_Component *=  -(1 - isOnGround) * shootTouchInputParam.yMaxAirPositiveSpinFactor;
            kick_Y_Component +=  isOnGround * shootTouchInputParam.verticalSpinByForce *s_Param.out_force;
        }        
        else
        {
            //user spin negative down , default kick up 

            kick_Y_Component = outSpin.y  + ballImpulseNormalized.y;
            kick_Y_Component += shootTouchInputParam.verticalSpinByForce *s_Param.force;


            InputDirectionViewer inputDirectionViewer = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection);
            // MaxBallForce scales max force by the arrow length as a fraction of its maximum.
            float MaxBallForce = shootTouchInputParam.maxForceValue* inputDirectionViewer.ArrowLength/inputDirectionViewer.MaxArrowLength;

            // Below the min threshold the raw force scales the added lift. Below the max threshold
            // the lift is further cut to 0.65.
            float factorForce1 = s_Param.force > shootTouchInputParam.minForceThreshForUpForce? 1f: s_Param.force;
            float factorForce2 = s_Param.force > shootTouchInputParam.maxForceThreshForUpForce? 1f: 0.65f;

            // NB constDivisorFactorYForceMagn THIS VALUE IS PERCENTAGE OF MAX FORCE YOURE USING
            float forceToAdd = factorForce1* factorForce2 * MaxBallForce*shootTouchInputParam.constDivisorFactorYForceMagn + shootTouchInputParam.constYForceMagn;

            // The sign flip turns the downward spin plus base lift into an upward push at these
            // force levels.
            kick_Y_Component *=-1* forceToAdd;
           
            //2 controlli su X e su Y su determinati livelli di forza anche il valore artificiale -1 diventa negativo cosi possiamo
            //guadagnare in altezza in quei livelli di forza

        }

        outImpulse = startImpulse + kick_Y_Component * Vector3.up;
        // The returned vertical spin comes from the raw input spin times the reduction factor, not
        // from the dead-zone mapping.
        outSpin.y = startSpin.y * shootTouchInputParam.spin_Y_Reduction;
    }


    /// <summary>
    /// Receives the touch point from the detector. A miss zeroes force, spin and direction but
    /// still marks the minigame as succeeded.
    /// </summary>
    protected virtual void OnEndCallBack(float spinPosition_x, float spinPosition_y)
    {
        ShootParam s_Param = parameters as ShootParam;

        //Tocco non valido
        if (spinPosition_x == sphereTouchDetector.SPHERE_NOT_TOUCHED)
        {
            s_Param.force = 0;
            s_Param.ball_spin.x = s_Param.ball_spin.y = 0;
            s_Param.direction = Vector3.zero;
            s_Param.out_direction = Vector3.zero;
        }
        else
        {
            GameObject s_ObjBall = MatchResourcesManager.Instance.GetObjectByID("Ball");

            s_Param.ball_spin.x = spinPosition_x;
            s_Param.ball_spin.y = spinPosition_y;
        
            //Shoot Animation arrow percentage on max value
            InputDirectionViewer input = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection);
            // Kick strength is max force times the input force times the arrow length as a
            // fraction of its maximum.
            float s_MaxBallForce = shootTouchInputParam.maxForceValue* (s_Param.force * input.ArrowLength) / input.MaxArrowLength;
        
            FootballManagement.FootballSkillsData skillBeingUsed = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip;
            s_Param.out_force = s_MaxBallForce;
            s_Param.out_ball_spin = s_Param.ball_spin;
         
            // Technique skill picks the horizontal spin factor between the min and max spin
            // factors.
            float spinFactor = ShootTouchInputParam.getParamInfluncedBySkill(shootTouchInputParam.minSpinFactor, shootTouchInputParam.maxSpinFactor, skillBeingUsed.Technique01);
            s_Param.out_ball_spin.x = s_Param.ball_spin.x* spinFactor;

            //Ora faccio il calcolo di impulso finale e spin da SpinComponent e lo tengo da parte
            ComputeFinalImpulse(s_Param.out_force * s_Param.out_direction, s_Param.out_ball_spin, out s_Param.out_direction, out s_Param.out_ball_spin);

            // normalized_spin is computed from the raw touch spin, separately from the spin used
            // in the impulse.
            SpinTouchZones(s_Param.ball_spin,out s_Param.normalized_spin);

            SoccerPlayingField s_SoccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
            // The kick is simulated here, after all of out_force, out_direction and out_ball_spin
            // are set.
            s_SoccerPlayingField.SimulateActionBeforeKick(s_Param);
            MatchResourcesManager.Instance.ReleaseObject(s_ObjBall);
        }
        s_Param.minigameCompleted = ShootStatus.ShootSucces;

        UIController.Menu.HideContents("MinigameBallEntranceContent".GetHashCode());

        CompleteCommand();
    }

    protected virtual void CompleteCommand()
    {
        commandEndCallback();
    }

    /// <summary>
    /// On interrupt the ball becomes kinematic and time returns to normal speed. The detector
    /// callbacks are cleared so a late touch cannot reach this command.
    /// </summary>
    protected override void Interrupt_pv()
    {
        if (ballForces != null)
        {
            ballForces.SetKinematic();
        }

        //Normal Time.
        SlowMotionManager.GetInstance.Normal();

        base.Interrupt_pv();

        if (sphereTouchDetector != null)
        {
            sphereTouchDetector.TouchCallBack = null;
            sphereTouchDetector.EndCallBack = null;
            sphereTouchDetector.enabled = false;
        }

        UIController.Menu.HideContents("MinigameBallEntranceContent".GetHashCode());

    }

    public override void Reset()
    {
        if(sphereTouchDetector != null)
        {
            sphereTouchDetector.enabled = false;
            sphereTouchDetector = null;
        }

		ballForces = null;
        ballTransform = null;
    }
}
